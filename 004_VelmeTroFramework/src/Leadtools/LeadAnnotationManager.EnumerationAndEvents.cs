using System.Collections.Generic;

namespace VelmeTro.Framework.LeadtoolsAnnotation
{
	/// <summary>
	/// The enumeration helpers and the connection of the container's events.
	/// </summary>
	internal partial class LeadAnnotationManager
	{
		/// <summary>
		/// Runs one action over every object in the container through AnnotationContainer_OnAnnEnumerate.
		/// Actions on selected objects filter inside the handler, so all objects are enumerated.
		/// </summary>
		public void DoAnnEnumerateAction(AnnEnumerateActions action)
		{
			_currentAnnEnumerateAction = action;
			try
			{
				this.ForEachAnnotation(false, this.AnnotationContainer_OnAnnEnumerate);
			}
			finally
			{
				_currentAnnEnumerateAction = AnnEnumerateActions.actNoAction;
			}
		}

		public int[] GetAllAnnotations(bool selectedOnly)
		{
			var annotations = new List<int>();
			this.ForEachAnnotation(selectedOnly, annotations.Add);
			return annotations.ToArray();
		}

		/// <summary>
		/// The lines the user drew (arrows, lines, freehand and measuring rulers), without the micron
		/// marker and the calibration ruler.
		/// </summary>
		public int[] GetAllUserLines(bool selectedOnly)
		{
			return new List<int>(this.GetAllAnnotations(selectedOnly)).FindAll(this.IsUserLine).ToArray();
		}

		public void SetSelectedArrowLabels(string labelText)
		{
			foreach (int hAnnotation in this.GetAllAnnotations(true))
			{
				if (this.DoAnnGetType(hAnnotation) == LTANNLib.AnnObjectType.annARROW)
				{
					this.SetArrowLabel(hAnnotation, labelText);
				}
			}
		}

		/// <summary>
		/// Removes the ruler and arrow labels whose line is gone, or is the line hDeletedLine being
		/// destroyed (0 for none). Image information texts have no line and are kept.
		/// </summary>
		private void DeleteUnaccompaniedLineLabels(int hDeletedLine)
		{
			foreach (int hAnnotation in this.GetAllAnnotations(false))
			{
				if (this.DoAnnGetType(hAnnotation) == LTANNLib.AnnObjectType.annTEXT &&
				    this.SafeAnnGetTag(hAnnotation) > 0 && !this.AnnObjectIsImageInformation(hAnnotation))
				{
					int hLine = this.GetLineObjectFromLineLabelObject(hAnnotation);
					if (hLine == 0 || hLine == hDeletedLine)
					{
						this.Delete(hAnnotation);
					}
				}
			}
		}

		/// <summary>
		/// Connects or disconnects the container's events, the destroy event included. Returns whether
		/// they were connected before, so a caller can put the state back.
		/// </summary>
		public bool ConnectAnnotationEvents(bool connect)
		{
			bool wasConnected = _annotationEventsConnected;
			if (connect != _annotationEventsConnected)
			{
				if (connect)
				{
					AnnotationContainer.OnAnnCreate += this.AnnotationContainer_OnAnnCreate;
					AnnotationContainer.OnAnnDrawn += this.AnnotationContainer_OnAnnDrawn;
					AnnotationContainer.OnAnnChange += this.AnnotationContainer_OnAnnChange;
					AnnotationContainer.OnAnnSelect += this.AnnotationContainer_OnAnnSelect;
					AnnotationContainer.OnAnnMenu += this.AnnotationContainer_OnAnnMenu;
				}
				else
				{
					AnnotationContainer.OnAnnCreate -= this.AnnotationContainer_OnAnnCreate;
					AnnotationContainer.OnAnnDrawn -= this.AnnotationContainer_OnAnnDrawn;
					AnnotationContainer.OnAnnChange -= this.AnnotationContainer_OnAnnChange;
					AnnotationContainer.OnAnnSelect -= this.AnnotationContainer_OnAnnSelect;
					AnnotationContainer.OnAnnMenu -= this.AnnotationContainer_OnAnnMenu;
				}
				_annotationEventsConnected = connect;
			}
			this.ConnectAnnotationDeletedEvent(connect);
			return wasConnected;
		}

		/// <summary>
		/// Connects or disconnects OnAnnDestroy alone; returns whether it was connected before.
		/// </summary>
		private bool ConnectAnnotationDeletedEvent(bool connect)
		{
			bool wasConnected = _annotationDeletedEventConnected;
			if (connect != _annotationDeletedEventConnected)
			{
				if (connect)
				{
					AnnotationContainer.OnAnnDestroy += this.AnnotationContainer_OnAnnDestroy;
				}
				else
				{
					AnnotationContainer.OnAnnDestroy -= this.AnnotationContainer_OnAnnDestroy;
				}
				_annotationDeletedEventConnected = connect;
			}
			return wasConnected;
		}
	}
}
