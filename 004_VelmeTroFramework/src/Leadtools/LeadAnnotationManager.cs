/*
 * Drives a LEADTOOLS raster annotation container to draw, label, measure and style annotations on
 * an image. Container events arrive at the AnnotationContainer_On* handlers, which tag new
 * objects, keep ruler and arrow labels in step and re-raise drawn, deleting and selection events
 * to subscribers. AnnotationContainer_OnAnnEnumerate applies the action held in
 * _currentAnnEnumerateAction to each enumerated object, and the counting actions gather their
 * totals in _objectCounter. A label carries its line's tag plus one, while the micron marker
 * (scale bar), calibration ruler and image-information texts use fixed tags. Lengths show in
 * calibrated units when the calibration value is non-zero, otherwise in pixels.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Runtime.CompilerServices;
using Leadtools;
using IO = System.IO;

namespace VelmeTro.Framework.LeadtoolsAnnotation
{
	internal partial class LeadAnnotationManager : ILeadAnnotationManager
	{
		#region Class constants

		/// <summary>
		/// Starting value copied into AnnFontInfo; the struct is a value type, so changes to
		/// AnnFontInfo never alter this default.
		/// </summary>
		private static readonly tagAnnFontInfo DefaultFont =
			new tagAnnFontInfo(false, false, "Tahoma", 48f, false, false);
		/// <summary>
		/// Built from the current culture's LCID with user overrides enabled, so numbers in labels
		/// follow the user's own regional settings for separators.
		/// </summary>
		private readonly IFormatProvider _textFormatter =
			new CultureInfo(CultureInfo.CurrentCulture.LCID, true);

		/// <summary>
		/// Fixed tags for system-created objects. Elsewhere in this class, tags from
		/// MICRONMARKER_OBJECT_TAG up to AnnotationTagManager.MaximumFixedTag are treated as
		/// reserved: they are skipped when finding the highest user tag and are not mapped to a
		/// line by subtracting one.
		/// </summary>
		private const int MICRONMARKER_OBJECT_TAG = 9994;
		private const int IMAGEINFO_CONTAINER_OBJECT_TAG = 9996;
		private const int COLORIMAGEINFO2_CONTAINER_OBJECT_TAG = 9998;
		private const int COLORIMAGEINFO3_CONTAINER_OBJECT_TAG = 10000;
		private const int CALIB_RULERSHAREDOBJ_TAG = 10003;
		private const int CALIB_RULERLABELCONTAINER_OBJECT_TAG = 10004;
		private const int MICRONMARKERLABEL_OBJECT_TAG = 10005;
		/// <summary>
		/// Two-point objects (rulers, arrows, the scale bar) are read and written with exactly this
		/// many points.
		/// </summary>
		private const int LTANN_MAX_POINTS = 2;
		/// <summary>
		/// Unit code given to every ruler this class creates or sets up; the labels convert the
		/// measured length themselves using the calibration.
		/// </summary>
		private const short ANN_UNIT_PIXELS = 16393;

		#endregion

		#region Enums

		/// <summary>
		/// Selects what AnnotationContainer_OnAnnEnumerate does for each object; the count actions
		/// add to _objectCounter, which the calling method zeroes first.
		/// </summary>
		public enum AnnEnumerateActions
		{
			actShowAllLineObjects,
			actHideAllLineObjects,
			actUpdateAllObjectFonts,
			actUpdateAllTextObjectColours,
			actUpdateSelectedLineObjectColours,
			actUpdateSelectedLineObjectWidths,
			actCountLineObjectsOnly,
			actCountAllAnnotationObjects,
			actCountAllVisibleAnnotationObjects,
			actGetMaximumCurrentUserObjectTag,
			actRecalibrateAllRulerLengths,
			actCountSelectedArrowObjects,
			actNoAction
		}

		/// <summary>
		/// Tells AnnotationContainer_OnAnnCreate whether a new object comes from the user drawing,
		/// when it is styled from the view, or from LoadAnnotationFile, when its stored appearance
		/// is kept.
		/// </summary>
		private enum AnnCreateCause
		{
			Drawing,
			Loading
		}

		/// <summary>
		/// Corner for an image-information text; SetTextObjectPosition turns each value into a left
		/// and top edge.
		/// </summary>
		public enum AnnTextObjectPos
		{
			TopRight,
			BottomLeft,
			BottomRight
		}

		/// <summary>
		/// Ruler end-tick size, converted by GetActualGaugeLength into a fraction of the smaller
		/// image side; gaugeNone gives zero.
		/// </summary>
		private enum RulerGaugeLength
		{
			gaugeNone,
			gaugeShort,
			gaugeMedium,
			gaugeLong
		}

		#endregion

		#region Class variables

		/// <summary>
		/// Key passed to DoAnnLock for the system text objects: the image-information texts and the
		/// scale bar label.
		/// </summary>
		public const string AnnotationLockKey = "DoNotTouch";

		/// <summary>
		/// Font settings applied to text annotations. AnnFontInfo is a public field rather than a
		/// property, so its members can be changed in place, as SetAnnFontInfoFromFont does.
		/// </summary>
		public struct tagAnnFontInfo
		{
			public bool bBold;
			public bool bItalic;
			public bool bStrikeThru;
			public bool bUnderline;
			public float fSize;
			public string sName;

			public tagAnnFontInfo(bool bBold, bool bItalic, string sName, float fSize, bool bStrikeThru,
				bool bUnderline)
			{
				this.bBold = bBold;
				this.bItalic = bItalic;
				this.sName = sName;
				this.fSize = fSize;
				this.bStrikeThru = bStrikeThru;
				this.bUnderline = bUnderline;
			}
		} ;

		public tagAnnFontInfo AnnFontInfo = DefaultFont;

		#endregion

		/// <summary>
		/// Gives the unit abbreviation when Calibration.Units names a known LengthUnit, otherwise
		/// the units string unchanged; it is appended after calibrated lengths.
		/// </summary>
		public string CalibrationUnits
		{
			get
			{
				string units = Calibration.Units;
				if (LengthUnit.IsValidLengthUnitName(Calibration.Units))
				{
					units = LengthUnit.FromName(Calibration.Units).Abbreviation;
				}
				return units;
			}
		}

		private AnnotationView View
		{
			get
			{
				return this.Module.ProcessView;
			}
		}

		#region Private properties

		public float ImageWidth { get; set; }

		public float ImageHeight { get; set; }

		/// <summary>
		/// Base for margins, gauge lengths and the scale bar start, so they scale with the smaller
		/// side: a 1200 x 800 image gives 800.
		/// </summary>
		private float MinimumImageDimension
		{
			get
			{
				return Math.Min(this.ImageWidth, ImageHeight);
			}
		}

		#endregion

		/// <summary>
		/// The setter only acts when the value or the units differ from the stored calibration; it
		/// then requests the actRecalibrateAllRulerLengths action, whose handling refreshes ruler
		/// labels and the scale bar length. Assigning an equal calibration changes nothing.
		/// </summary>
		public Calibration Calibration
		{
			get
			{
				return _calibration;
			}
			set
			{
				if (value.CalibrationValue != this._calibration.CalibrationValue
				    || value.Units != this._calibration.Units)
				{
					this._calibration = value;
					this.DoAnnEnumerateAction(AnnEnumerateActions.actRecalibrateAllRulerLengths);
				}
			}
		}

		public double CalibrationValue
		{
			get
			{
				return this.Calibration.CalibrationValue;
			}
		}

		/// <summary>
		/// Only exactly zero counts as uncalibrated; any other value, including a negative one,
		/// switches lengths to calibrated units.
		/// </summary>
		public bool IsCalibrationValid
		{
			get
			{
				return !(this.CalibrationValue == 0.0);
			}
		}

		private AnnotationModule Module { get; set; }

		public LTANNLib.LEADRasterAnnotationClass AnnotationContainer { get; private set; }

		/// <summary>
		/// Backing delegates for the custom event accessors below; they are invoked only through
		/// the On* methods.
		/// </summary>
		private EventHandler<AnnotationEventArgs> _annotationDrawn;
		private EventHandler<AnnotationEventArgs> _deletingAnnotation;
		private EventHandler<SelectionChangedEventArgs> _selectionChanged;

		#region Private variables

		/// <summary>
		/// Hands out tags for newly drawn user objects;
		/// SetNextAvailableUserObjectTagFromCurrentAnnotation replaces it with one built from the
		/// highest user tag already present.
		/// </summary>
		private AnnotationTagManager _tagGenerator = new AnnotationTagManager();
		private bool _inForEach;
		private bool _annotationDeletedEventConnected;
		private bool _annotationEventsConnected;
		/// <summary>
		/// Set around SafeAnnCreate in CreateCalibrationRuler and CreateMicronMarker (with
		/// _creatingMicronMarker) so AnnotationContainer_OnAnnCreate skips the user-line styling
		/// for those rulers.
		/// </summary>
		private bool _creatingCalibrationRuler;
		private bool _creatingMicronMarker;
		private AnnCreateCause _currentAnnCreateCause;
		private AnnEnumerateActions _currentAnnEnumerateAction;
		/// <summary>
		/// Running result of the actGetMaximumCurrentUserObjectTag action.
		/// </summary>
		private int _maximumCurrentUserObjectTag;
		/// <summary>
		/// Shared by all count actions; each count method resets it before enumerating, so one
		/// count must finish before the next one starts.
		/// </summary>
		private int _objectCounter;
		private Calibration _calibration;

		#endregion

		#region Constructor and destructor

		/// <summary>
		/// Both arguments are required; view settings such as colours and line width are read later
		/// through Module.ProcessView rather than stored here.
		/// </summary>
		public LeadAnnotationManager(AnnotationModule module,
		                             LTANNLib.LEADRasterAnnotationClass annotationContainer)
			: base()
		{
			if (module == null)
			{
				throw new ArgumentNullException("module");
			}
			if (annotationContainer == null)
			{
				throw new ArgumentNullException("annotationContainer");
			}

			Module = module;

			AnnotationContainer = annotationContainer;
		}

		#endregion //  Constructor and destructor

		#region Events

		/// <summary>
		/// Event that is raised when a LEADRasterAnnotation annotation has finished being drawn.
		/// </summary>
		public event EventHandler<AnnotationEventArgs> AnnotationDrawn
		{
			// Synchronized accessors lock on this instance while combining delegates, so
			// concurrent subscribe and unsubscribe calls are serialised.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_annotationDrawn += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_annotationDrawn -= value;
			}
		}

		/// <summary>
		/// Event that is raised when a LEADRasterAnnotation annotation is deleted.
		/// </summary>
		public event EventHandler<AnnotationEventArgs> DeletingAnnotation
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_deletingAnnotation += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_deletingAnnotation -= value;
			}
		}

		/// <summary>
		/// Event that is raised when the LEADRasterAnnotation selection has changed.
		/// </summary>
		public event EventHandler<SelectionChangedEventArgs> SelectionChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_selectionChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_selectionChanged -= value;
			}
		}

		private void OnAnnotationDrawn(AnnotationEventArgs e)
		{
			if (_annotationDrawn != null)
				_annotationDrawn(this, e);
		}

		private void OnDeletingAnnotation(AnnotationEventArgs e)
		{
			if (_deletingAnnotation != null)
				_deletingAnnotation(this, e);
		}

		private void OnSelectionChanged(SelectionChangedEventArgs e)
		{
			if (_selectionChanged != null)
				_selectionChanged(this, e);
		}

		#endregion

		#region Handlers for events raised by AnnotationContainer

		/// <summary>
		/// While the user is drawing, a new line that is still untagged gets the view's line width
		/// and colour, and a ruler also gets its length display, long gauge and pixel unit. Objects
		/// being loaded, already tagged, or created by CreateMicronMarker or CreateCalibrationRuler
		/// are left unchanged.
		/// </summary>
		private void AnnotationContainer_OnAnnCreate(int hAnnObject)
		{
			if (_currentAnnCreateCause == AnnCreateCause.Drawing)
			{
				int tag = this.SafeAnnGetTag(hAnnObject);
				if (tag == 0 && this.IsLine(hAnnObject))
				{
					if (!_creatingMicronMarker && !_creatingCalibrationRuler)
					{
						// We haven't yet set the tag. If it's a line, set it to something, and set the appearance.
						// Set the linewidth the same as the current rastermain settings.
						AnnotationContainer.AnnSetLineWidth(hAnnObject, (float)View.LineWidth, false);
						this.SetForeColor(hAnnObject, View.LineColor, false);

						var objectType = DoAnnGetType(hAnnObject);
						if (objectType == LTANNLib.AnnObjectType.annRULER)
						{
							this.SetupNewRulerObject(hAnnObject);
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs when the user finishes drawing. The object receives the next user tag before
		/// anything else, because SetArrowLabel derives the label tag from it (tag plus one). The
		/// object is confined to the container before subscribers hear about it.
		/// </summary>
		private void AnnotationContainer_OnAnnDrawn(int hAnnObject)
		{
			LTANNLib.AnnObjectType annObjectType = DoAnnGetType(hAnnObject);

			// Give it the global next available annotation tag.
			DoAnnSetTag(hAnnObject, this.GetNextAvailableUserObjectTag());

			if (annObjectType == LTANNLib.AnnObjectType.annARROW)
			{
				// Set the arrow label.
				this.SetArrowLabel(hAnnObject, View.ArrowLabelText);
			}

			RestrictAnnotationToImageBounds(hAnnObject);

			OnAnnotationDrawn(new AnnotationEventArgs(hAnnObject));
			// SelectionChanged follows AnnotationDrawn and carries the handles from
			// GetAllAnnotations(true).
			var annotations = new List<int>(GetAllAnnotations(true));
			OnSelectionChanged(new SelectionChangedEventArgs(annotations.ToArray()));
		}

		/// <summary>
		/// Keeps dependent text in step after an object changes: the scale bar recomputes its
		/// length and label, the calibration ruler moves its label and republishes its pixel count,
		/// other rulers rebuild their length label, and arrows move their label.
		/// </summary>
		private void AnnotationContainer_OnAnnChange(int hAnnObject)
		{
			int tag = this.SafeAnnGetTag(hAnnObject);
			LTANNLib.AnnObjectType annObjectType = DoAnnGetType(hAnnObject);
			if (annObjectType == LTANNLib.AnnObjectType.annRULER)
			{
				if (this.SafeAnnGetTag(hAnnObject) == LeadAnnotationManager.MICRONMARKER_OBJECT_TAG)
				{
					// This is a micon marker object.
					// Its length and label need to be updated.
					this.UpdateMicronMarkerLength(hAnnObject);
				}
				else
					if (this.SafeAnnGetTag(hAnnObject) == LeadAnnotationManager.CALIB_RULERSHAREDOBJ_TAG)
					{
						// This is calibration ruler.
						// Set the label pixel count display.
						int hLabelContainer = this.GetAnnotationFromTag(LeadAnnotationManager.CALIB_RULERLABELCONTAINER_OBJECT_TAG);

						// No update happens until the calibration label object exists.
						if (hLabelContainer != 0)
						{
							this.PositionRulerLabelObject(hAnnObject, hLabelContainer);
							this.DisplayCalibrationRulerPixelCount(hAnnObject,
								hLabelContainer);
						}
					}
					else
					{
						this.UpdateRulerObjectLabel(hAnnObject);
					}
			}
			else
				if (annObjectType == LTANNLib.AnnObjectType.annARROW)
				{
					this.PositionArrowLabel(hAnnObject);
				}
		}

		/// <summary>
		/// Copies uCount handles out of the COM variant into a plain array for
		/// SelectionChangedEventArgs; a count of zero gives an empty array.
		/// </summary>
		private void AnnotationContainer_OnAnnSelect(LTRASTERVARIANTLib.LEADRasterVariant paObjects,
		                                             short uCount)
		{
			int[] selected = new int[uCount];
			for (int iCounter = 0; iCounter < uCount; iCounter++)
			{
				selected[iCounter] = paObjects.get_LongItemValue(iCounter);
			}
			OnSelectionChanged(new SelectionChangedEventArgs(selected));
		}

		private void AnnotationContainer_OnAnnDestroy(int hAnnObject)
		{
			// We don't want to do this while the app is doing things with images (loading, duplicating) that will result in bulk drawing of annotations.
			if (Module.IsAnnotationViewActive)
			{
				// AnnGetSelectCount stores its answer in AnnSelectCount, read on the next line;
				// DeleteUnaccompaniedLineLabels only runs when exactly one object is selected.
				AnnotationContainer.AnnGetSelectCount();
				if (AnnotationContainer.AnnSelectCount == 1)
				{
					this.DeleteUnaccompaniedLineLabels(hAnnObject);
				}

				OnDeletingAnnotation(new AnnotationEventArgs(hAnnObject));
				// SelectionChanged is raised only if the destroyed object was selected, with its
				// handle left out of the list.
				if (this.IsSelected(hAnnObject))
				{
					var annotations = new List<int>(GetAllAnnotations(true));
					annotations.Remove(hAnnObject);
					OnSelectionChanged(new SelectionChangedEventArgs(annotations.ToArray()));
				}
			}
		}

		/// <summary>
		/// Called once per object during an enumeration; _currentAnnEnumerateAction must already
		/// hold the wanted action when the enumeration starts.
		/// </summary>
		private void AnnotationContainer_OnAnnEnumerate(int hObject)
		{
			switch (_currentAnnEnumerateAction)
			{
				// Show and hide affect only line objects tagged below
				// AnnotationTagManager.MaximumFixedTag and never the scale bar; a ruler's or
				// arrow's label follows its line.
				case AnnEnumerateActions.actShowAllLineObjects:

					if (this.SafeAnnGetTag(hObject) < AnnotationTagManager.MaximumFixedTag && this.IsLine(hObject) && this.SafeAnnGetTag(hObject) != LeadAnnotationManager.MICRONMARKER_OBJECT_TAG)
					{
						this.DoAnnSetVisible(hObject, true, 0, string.Empty);
						LTANNLib.AnnObjectType annObjectType = this.DoAnnGetType(hObject);
						if (annObjectType == LTANNLib.AnnObjectType.annRULER ||
						    annObjectType == LTANNLib.AnnObjectType.annARROW)
						{
							int tagLabel = this.GetLabelObject(hObject);
							if (tagLabel != 0)
							{
								this.DoAnnSetVisible(tagLabel, true, 0, string.Empty);
							}
						}
					}
					break;

				case AnnEnumerateActions.actHideAllLineObjects:

					if (this.SafeAnnGetTag(hObject) < AnnotationTagManager.MaximumFixedTag && this.IsLine(hObject) && this.SafeAnnGetTag(hObject) != LeadAnnotationManager.MICRONMARKER_OBJECT_TAG)
					{
						this.DoAnnSetVisible(hObject, false, 0, string.Empty);
						LTANNLib.AnnObjectType annObjectType = this.DoAnnGetType(hObject);
						if (annObjectType == LTANNLib.AnnObjectType.annRULER ||
						    annObjectType == LTANNLib.AnnObjectType.annARROW)
						{
							int tagLabel = this.GetLabelObject(hObject);
							if (tagLabel != 0)
							{
								this.DoAnnSetVisible(tagLabel, false, 0, string.Empty);
							}
						}
					}
					break;

				// Each object gets the current AnnFontInfo, then text that may have changed size
				// is repositioned: image-information texts return to their corner, ruler and arrow
				// labels move relative to their line.
				case AnnEnumerateActions.actUpdateAllObjectFonts:
					this.SetAnnObjectFontInfo(hObject);
					if (this.SafeAnnGetTag(hObject) == IMAGEINFO_CONTAINER_OBJECT_TAG)
					{
						this.UpdateImageInformationObjectPosition(IMAGEINFO_CONTAINER_OBJECT_TAG,
							AnnTextObjectPos.TopRight);
					}
					else
						if (this.SafeAnnGetTag(hObject) == COLORIMAGEINFO2_CONTAINER_OBJECT_TAG)
						{
							this.UpdateImageInformationObjectPosition(COLORIMAGEINFO2_CONTAINER_OBJECT_TAG,
								AnnTextObjectPos.BottomLeft);
						}
						else
							if (this.SafeAnnGetTag(hObject) == COLORIMAGEINFO3_CONTAINER_OBJECT_TAG)
							{
								this.UpdateImageInformationObjectPosition(COLORIMAGEINFO3_CONTAINER_OBJECT_TAG,
									AnnTextObjectPos.BottomRight);
							}
							else if (this.AnnObjectIsRulerLabel(hObject))
							{
								this.PositionRulerLabelObject(this.GetLineObjectFromLineLabelObject(hObject), hObject);
							}
							else if (this.AnnObjectIsArrowLabel(hObject))
							{
								this.PositionArrowLabel(this.GetLineObjectFromLineLabelObject(hObject), hObject);
							}
					break;

				// Only image-information texts, ruler labels and arrow labels take the view's text
				// colours; lines keep their own.
				case AnnEnumerateActions.actUpdateAllTextObjectColours:
					if (this.AnnObjectIsImageInformation(hObject) || this.AnnObjectIsRulerLabel(hObject) ||
					    this.AnnObjectIsArrowLabel(hObject))
					{
						this.SetForeColor(hObject, View.TextColor, false);
						this.SetBackColor(hObject, View.TextBackColor, false);
					}
					break;

				// The scale bar is left out because CreateMicronMarker1 gives it the view's text
				// colour, not the line colour.
				case AnnEnumerateActions.actUpdateSelectedLineObjectColours:
					if (this.IsLine(hObject))
					{
						int tag = SafeAnnGetTag(hObject);
						if (tag != LeadAnnotationManager.MICRONMARKER_OBJECT_TAG)
						{
							SetForeColor(hObject, View.LineColor, true);
						}
					}
					break;

				case AnnEnumerateActions.actUpdateSelectedLineObjectWidths:
					if (this.IsLine(hObject))
					{
						if (this.SafeAnnGetTag(hObject) == LeadAnnotationManager.MICRONMARKER_OBJECT_TAG)
						{
							// This is a micon marker object.
							// For a mono system, the label needs to be repositioned.
							this.PositionRulerLabelObject(hObject,
								this.GetAnnotationFromTag(LeadAnnotationManager.MICRONMARKERLABEL_OBJECT_TAG));
						}

						AnnotationContainer.AnnSetLineWidth(hObject, (float)View.LineWidth, true);
					}
					break;

				case AnnEnumerateActions.actCountLineObjectsOnly:
					if (this.IsLine(hObject) && this.SafeAnnGetTag(hObject) != LeadAnnotationManager.MICRONMARKER_OBJECT_TAG)
					{
						_objectCounter++;
					}
					break;

				case AnnEnumerateActions.actCountAllAnnotationObjects:
					_objectCounter++;
					break;

				case AnnEnumerateActions.actCountAllVisibleAnnotationObjects:
					if (this.DoAnnGetVisible(hObject))
					{
						_objectCounter++;
					}
					break;

				case AnnEnumerateActions.actCountSelectedArrowObjects:
					if (this.DoAnnGetType(hObject) == LTANNLib.AnnObjectType.annARROW)
					{
						if (this.IsSelected(hObject))
						{
							_objectCounter++;
						}
					}
					break;

				// Tags in the reserved range from MICRONMARKER_OBJECT_TAG to
				// AnnotationTagManager.MaximumFixedTag are ignored, so system objects don't raise
				// the result. Example: user tags 3 and 7 plus a scale bar tagged 9994 give 7.
				case AnnEnumerateActions.actGetMaximumCurrentUserObjectTag:
					int currentObjectTag = this.SafeAnnGetTag(hObject);
					if (currentObjectTag < LeadAnnotationManager.MICRONMARKER_OBJECT_TAG ||
					    currentObjectTag > AnnotationTagManager.MaximumFixedTag)
					{
						if (currentObjectTag > _maximumCurrentUserObjectTag)
						{
							_maximumCurrentUserObjectTag = currentObjectTag;
						}
					}
					break;

				// The calibration ruler is skipped since its label shows the view's reference
				// length, not a converted measurement. The scale bar gets its pixel length
				// recomputed, because its length in display units stays on a rounded step while
				// its size in pixels depends on the calibration.
				case AnnEnumerateActions.actRecalibrateAllRulerLengths:
					if (this.DoAnnGetType(hObject) == LTANNLib.AnnObjectType.annRULER)
					{
						int tag = this.SafeAnnGetTag(hObject);
						if (tag != LeadAnnotationManager.CALIB_RULERSHAREDOBJ_TAG)
						{
							if (tag == LeadAnnotationManager.MICRONMARKER_OBJECT_TAG)
							{
								this.UpdateMicronMarkerLength(hObject);
							}
							else
							{
								this.UpdateRulerObjectLabel(hObject);
							}
						}
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Empties the context menu by deleting the first item until none remain, so no annotation
		/// menu entries are offered.
		/// </summary>
		private void AnnotationContainer_OnAnnMenu(int hMenu)
		{
			LTANNLib.ILEADRasterAnnMenu annContextMenu = new LTANNLib.LEADRasterAnnMenuClass();
			annContextMenu.SetAnnMenu(hMenu);

			while (annContextMenu.Count > 0)
			{
				annContextMenu.DeleteItem((short)0);
			}
		}

		#endregion //  Events raised by LEADRasterAnnotation

		#region Shared functions

		/// <summary>
		/// Gives a user-drawn ruler its length text, long end ticks and the pixel unit; does
		/// nothing without a container.
		/// </summary>
		private void SetupNewRulerObject(int hRulerObject)
		{
			if (AnnotationContainer != null)
			{
				AnnotationContainer.AnnSetShowFlags(
					hRulerObject, (short)LTANNLib.AnnObjectShowFlags.annLENGTH_BOTTOM, false);
				this.SetRulerObjectGaugeLength(hRulerObject,
					LeadAnnotationManager.RulerGaugeLength.gaugeLong);
				this.DoAnnSetUnit(hRulerObject, ANN_UNIT_PIXELS, "", 0, false);
			}
		}

		/// <summary>
		/// Lays the ruler horizontally across the middle half of the image: for 800 x 600 it runs
		/// from (200, 300) to (600, 300).
		/// </summary>
		private void SetCalibrationRulerToDefaultPosition(int hCalibrationRuler)
		{
			var verticalCoords = new float[2];
			var horizontalCoords = new float[2];
			GetDefaultCalibrationRulerEndPoints(verticalCoords, horizontalCoords);

			this.DoAnnSetPoints(hCalibrationRuler, verticalCoords, horizontalCoords, LeadAnnotationManager.LTANN_MAX_POINTS);
		}

		private void GetDefaultCalibrationRulerEndPoints(float[] fX, float[] fY)
		{
			fX[0] = this.ImageWidth / 4;
			fX[1] = fX[0] * 3;
			fY[0] = this.ImageHeight / 2;
			fY[1] = fY[0];
		}

		/// <summary>
		/// Does nothing when the arrow has no label, that is, no object tagged with the arrow's tag
		/// plus one.
		/// </summary>
		private void PositionArrowLabel(int hArrow)
		{
			int hArrowLabel = this.GetLabelObject(hArrow);
			if (hArrowLabel != 0)
			{
				this.PositionArrowLabel(hArrow, hArrowLabel);
			}
		}

		/// <summary>
		/// Method errors are switched off while measuring and placing, then restored. The first
		/// array filled by DoAnnGetPoints holds X values and the second Y values, and
		/// SetLabelTopLeft takes left before top, so the label is centred horizontally on the
		/// arrow's second point. It sits one text height above that point when the first point is
		/// level with or below it, otherwise a quarter height below. Example: end (400, 300), start
		/// (380, 350), text 80 x 20: left 360, top 280.
		/// </summary>
		private void PositionArrowLabel(int hArrow, int hArrowLabel)
		{
			if (AnnotationContainer != null)
			{
				bool bShowingMethodErrors = AnnotationContainer.EnableMethodErrors;
				AnnotationContainer.EnableMethodErrors = false;
				var verticalCoords = new float[2];
				var horizontalCoords = new float[2];
				this.DoAnnGetPoints(hArrow, ref verticalCoords, ref horizontalCoords, LeadAnnotationManager.LTANN_MAX_POINTS);
				float fTextWidth;
				float fTextHeight;
				this.GetAnnObjectTextWidthAndHeight(hArrowLabel, out fTextWidth, out fTextHeight);
				float fTop = verticalCoords[1] - (fTextWidth / 2);
				float fLeft;
				if (horizontalCoords[0] >= horizontalCoords[1])
				{
					fLeft = horizontalCoords[1] - fTextHeight;
				}
				else
				{
					fLeft = horizontalCoords[1] + (fTextHeight / 4);
				}
				this.SetLabelTopLeft(hArrowLabel, fTextWidth, fTextHeight, fTop, fLeft);
				AnnotationContainer.EnableMethodErrors = bShowingMethodErrors;
			}
		}

		/// <summary>
		/// Keeps the scale bar's left end and height, recomputes the right end from the current
		/// length setting and calibration, then rewrites the label text and position.
		/// </summary>
		private void UpdateMicronMarkerLength(int hMicronMarker)
		{
			var verticalCoords = new float[2];
			var horizontalCoords = new float[2];
			this.DoAnnGetPoints(hMicronMarker, ref verticalCoords, ref horizontalCoords, 2);
			this.GetMicronMarkerRightEndPointCoords(hMicronMarker, verticalCoords, horizontalCoords);
			this.DoAnnSetPoints(hMicronMarker, verticalCoords, horizontalCoords, 2);
			this.UpdateRulerObjectLabel(hMicronMarker);
		}

		/// <summary>
		/// Does nothing when no object carries the tag, for example before
		/// UpdateImageInformationObject has created the text.
		/// </summary>
		private void UpdateImageInformationObjectPosition(int nImageInformationObjectTag,
		                                                  AnnTextObjectPos theImageInformationObjectPos)
		{
			if (this.AnnotationObjectWithTagExists(nImageInformationObjectTag))
			{
				this.SetTextObjectPosition(
					this.GetAnnotationFromTag(nImageInformationObjectTag), theImageInformationObjectPos);
			}
		}

		/// <summary>
		/// SetLabelTopLeft takes left before top, so the value held in fTop becomes the left edge
		/// and fLeft the top edge. By default the text sits at the bottom right, inset by a margin
		/// of one 25th of the smaller image side; BottomLeft replaces the left edge with the margin
		/// and TopRight the top edge. Example: 1000 x 800 image, margin 32, text 100 x 20: left
		/// 868, top 748.
		/// </summary>
		private void SetTextObjectPosition(int hTextObject, AnnTextObjectPos theObjectPos)
		{
			if (hTextObject != 0)
			{
				float fTextWidth, fTextHeight;
				float fMargin = this.MinimumImageDimension / 25;

				this.GetAnnObjectTextWidthAndHeight(hTextObject, out fTextWidth, out fTextHeight);

				float fTop = this.ImageWidth - fMargin - fTextWidth;
				float fLeft = this.ImageHeight - fMargin - fTextHeight;

				switch (theObjectPos)
				{
					case AnnTextObjectPos.BottomLeft:
						fTop = fMargin;
						break;
					case AnnTextObjectPos.TopRight:
						fLeft = fMargin;
						break;
				}

				this.SetLabelTopLeft(hTextObject, fTextWidth, fTextHeight, fTop, fLeft);
			}
		}

		/// <summary>
		/// The handler is attached to OnAnnEnumerate only for the duration of AnnEnumerate, so it
		/// receives just this enumeration. Without a container handle nothing is enumerated.
		/// </summary>
		private void ForEachAnnotation(bool selectedOnly,
		                               LTANNLib._LEADRasterAnnotationEvents_OnAnnEnumerateEventHandler handler)
		{
			if (_inForEach)
			{
				throw new InvalidOperationException("ForEachAnnotation is not re-entrant.");
			}
			try
			{
				int hContainer = this.AnnotationContainer.AnnContainer;
				if (hContainer != 0)
				{
					short enumAllType = 0x0002 | 0x0008;
					if (selectedOnly)
					{
						enumAllType |= 0x0001;
					}
					this.AnnotationContainer.OnAnnEnumerate += handler;
					this.AnnotationContainer.AnnEnumerate(hContainer, enumAllType, null);
					this.AnnotationContainer.OnAnnEnumerate -= handler;
				}
			}
			finally
			{
				_inForEach = false;
			}
		}

		#endregion //  Shared functions

		#region Public ILeadAnnotationSystemManager interface functions

		/// <summary>
		/// Styles a newly created arrow label from the view's fill mode, text colours and
		/// AnnFontInfo, then positions it; the arrow is found from the label's tag minus one.
		/// </summary>
		private void InitialiseArrowLabel(int hLabel)
		{
			int hLineObject = this.GetLineObjectFromLineLabelObject(hLabel);

			DoAnnSetFillMode(hLabel, GetCurrentAnnFillMode(), false);
			SetForeColor(hLabel, View.TextColor, false);
			SetBackColor(hLabel, View.TextBackColor, false);
			SetAnnObjectFontInfo(hLabel);

			// Set the arrow label position.
			this.PositionArrowLabel(hLineObject);
		}

		/// <summary>
		/// On first use the label is created with the arrow's tag plus one, so the arrow must
		/// already be tagged, as AnnotationContainer_OnAnnDrawn does before calling here. The text
		/// is set before positioning because the label is sized from its text.
		/// </summary>
		private void SetArrowLabel(int hArrow, string labelText)
		{
			int hArrowLabel = this.GetLabelObject(hArrow);
			if (hArrowLabel == 0)
			{
				hArrowLabel = this.CreateLabelWithTag(this.GetLabelObjectTag(hArrow));
				this.InitialiseArrowLabel(hArrowLabel);
			}
			this.DoAnnSetText(hArrowLabel, labelText, false);
			this.PositionArrowLabel(hArrow);
		}

		public bool AnnObjectIsTransparent(int hAnnObject)
		{
			return AnnotationContainer.AnnGetFillMode(hAnnObject) == (short)LTANNLib.AnnFillMode.annTRANSPARENT;
		}

		/// <summary>
		/// Lines, arrows, rulers and freehand lines all count, including the scale bar and the
		/// calibration ruler; IsUserLine leaves those two out.
		/// </summary>
		public bool IsLine(int hAnnotation)
		{
			var annotationType = this.DoAnnGetType(hAnnotation);
			return (annotationType == LTANNLib.AnnObjectType.annLINE ||
			        annotationType == LTANNLib.AnnObjectType.annARROW ||
			        annotationType == LTANNLib.AnnObjectType.annRULER ||
					annotationType == LTANNLib.AnnObjectType.annFREEHAND);
		}

		public bool IsUserLine(int hAnnotation)
		{
			var annotationType = this.DoAnnGetType(hAnnotation);
			return (annotationType == LTANNLib.AnnObjectType.annLINE ||
			        annotationType == LTANNLib.AnnObjectType.annARROW ||
			        (annotationType == LTANNLib.AnnObjectType.annRULER && !this.IsMicronMarker(hAnnotation) &&
			        !this.IsCalibrationRuler(hAnnotation)) ||
					annotationType == LTANNLib.AnnObjectType.annFREEHAND);
		}

		/// <summary>
		/// Deselects through the container handle in one call, then reports an empty selection.
		/// </summary>
		public void UnSelectAll()
		{
			this.DoAnnSetSelected(AnnotationContainer.AnnContainer, false, false);
			OnSelectionChanged(new SelectionChangedEventArgs(new int[0]));
		}

		private bool IsMicronMarker(int hAnnotation)
		{
			return SafeAnnGetTag(hAnnotation) == LeadAnnotationManager.MICRONMARKER_OBJECT_TAG;
		}

		private bool IsCalibrationRuler(int hAnnotation)
		{
			return SafeAnnGetTag(hAnnotation) == LeadAnnotationManager.CALIB_RULERSHAREDOBJ_TAG;
		}

		/// <summary>
		/// Rebuilds a ruler's label. An ordinary ruler gets its label created on demand (tag plus
		/// one); the scale bar only uses its existing fixed-tag label, so nothing happens if that
		/// is missing. The label is restyled on every call, its text is set before it is positioned
		/// because placement is measured from the text, and ordinary rulers show two decimal
		/// places.
		/// </summary>
		private void UpdateRulerObjectLabel(int hRulerObject)
		{
			int rulerObjectTag = this.SafeAnnGetTag(hRulerObject);
			bool isMicronMarker = rulerObjectTag == LeadAnnotationManager.MICRONMARKER_OBJECT_TAG;
			int hRulerLabelObject = this.GetLabelObject(hRulerObject);
			if (!isMicronMarker && hRulerLabelObject == 0)
			{
				hRulerLabelObject = this.CreateLabelWithTag(GetLabelObjectTag(hRulerObject));
			}

			if (hRulerLabelObject != 0)
			{
				this.DoAnnSetFillMode(hRulerLabelObject, GetCurrentAnnFillMode(), false);
				this.SetForeColor(hRulerLabelObject, View.TextColor, false);
				this.SetBackColor(hRulerLabelObject, View.TextBackColor, false);
				this.SetAnnObjectFontInfo(hRulerLabelObject);

				string labelStr = isMicronMarker ?
					GetMicronMarkerLengthAsString() : GetRulerLengthAsString(hRulerObject, 2);
				this.DoAnnSetText(hRulerLabelObject, labelStr, false);
				this.PositionRulerLabelObject(hRulerObject, hRulerLabelObject);
				this.DoAnnSetTextAlignment(hRulerLabelObject, (int)LTANNLib.AnnTextAlignFlags.annLEFT);
			
				// Final step is to set visible, in case the new label has had these properties copied from its ruler, ie. the label
				// might have been set to hidden in the ruler's clone creation. (Object labels are hidden after cloning).
				this.DoAnnSetVisible(hRulerLabelObject, true, 0, string.Empty);
			}
		}

		/// <summary>
		/// Shows the user's own length when the view asks for a user-defined bar, otherwise the
		/// rounded default length, followed by the calibration units or " pp" when uncalibrated.
		/// </summary>
		private string GetMicronMarkerLengthAsString()
		{
			string stLength;
			float fCalibratedMicronMarkerLength;
			if (View.ScaleBarLengthMode == AnnotationView.ScaleBarLengthModeOption.UserDefined)
			{
				stLength = View.ScaleBarUserDefLength.ToString(_textFormatter);
			}
			else
			{
				DefaultMicronMarkerLengthInPixels(out fCalibratedMicronMarkerLength);
				stLength = fCalibratedMicronMarkerLength.ToString(_textFormatter);
			}

			if (IsCalibrationValid)
			{
				stLength += " " + CalibrationUnits;
			}
			else
			{
				stLength = stLength + " pp";
			}

			return stLength;
		}

		/// <summary>
		/// Turns on the container restriction for one object.
		/// </summary>
		private void RestrictAnnotationToImageBounds(int annotation)
		{
			AnnotationContainer.set_EnableRestrictToContainer(annotation, true);
		}

		/// <summary>
		/// Walks the handles from GetAllAnnotations(false) and turns the restriction on only where
		/// it is off, as needed after loading a file.
		/// </summary>
		private void RestrictAnnotationToImageBounds()
		{
			int[] annotations = this.GetAllAnnotations(false);
			foreach (int annotation in annotations)
			{
				if (!AnnotationContainer.get_EnableRestrictToContainer(annotation))
				{
					AnnotationContainer.set_EnableRestrictToContainer(annotation, true);
				}
			}
		}

		private bool DoAnnGetFontItalic(int hAnnObject)
		{
			return AnnotationContainer.AnnGetFontItalic(hAnnObject);
		}

		private string DoAnnGetFontName(int hAnnObject)
		{
			return AnnotationContainer.AnnGetFontName(hAnnObject);
		}

		private bool DoAnnGetFontBold(int hAnnObject)
		{
			return AnnotationContainer.AnnGetFontBold(hAnnObject);
		}

		private float DoAnnGetFontSize(int hAnnObject)
		{
			return AnnotationContainer.AnnGetFontSize(hAnnObject);
		}

		private void DoAnnSetFontStrikeThrough(int hAnnobject, bool isStrikeThrough, bool flag)
		{
			AnnotationContainer.AnnSetFontStrikeThrough(hAnnobject, isStrikeThrough, flag);
		}

		private bool DoAnnGetFontStrikeThrough(int hAnnobject)
		{
			return AnnotationContainer.AnnGetFontStrikeThrough(hAnnobject);
		}

		private void DoAnnSetFontUnderline(int hAnnObject, bool isUnderlined, bool flag)
		{
			AnnotationContainer.AnnSetFontUnderline(hAnnObject, isUnderlined, flag);
		}

		private bool DoAnnGetFontUnderline(int hAnnObject)
		{
			return AnnotationContainer.AnnGetFontUnderline(hAnnObject);
		}

		private void DoAnnSetTextAlignment(int hAnnObject, int alignmentIndex)
		{
			this.AnnotationContainer.set_AnnTextAlign(hAnnObject, alignmentIndex);
		}

		/// <summary>
		/// The container's getters work call-then-read: AnnGetVisible stores the answer in
		/// AnnVisible, read immediately after.
		/// </summary>
		private bool DoAnnGetVisible(int hAnnObject)
		{
			AnnotationContainer.AnnGetVisible(hAnnObject);
			return AnnotationContainer.AnnVisible;
		}

		private void DoAnnSetDefaults(int hAnnObject, short flag)
		{
			AnnotationContainer.AnnSetAutoDefaults(hAnnObject, flag);
		}

		private float DoAnnGetRectangleHeight(int hAnnObject)
		{
			return AnnotationContainer.get_AnnRectHeight(hAnnObject);
		}

		private float DoAnnGetRectangleWidth(int hAnnObject)
		{
			return AnnotationContainer.get_AnnRectWidth(hAnnObject);
		}

		/// <summary>
		/// Size is set before position. The fourth argument always becomes the left edge and the
		/// fifth the top edge, whatever the caller's variables are called.
		/// </summary>
		private void SetLabelTopLeft(int hRulerLabelObject, float fWidth, float fHeight, float fLeft,
		                             float fTop)
		{
			AnnotationContainer.set_AnnRectWidth(hRulerLabelObject, fWidth);
			AnnotationContainer.set_AnnRectHeight(hRulerLabelObject, fHeight);

			AnnotationContainer.set_AnnRectLeft(hRulerLabelObject, fLeft);
			AnnotationContainer.set_AnnRectTop(hRulerLabelObject, fTop);
		}

		/// <summary>
		/// Applies the scale bar styling and its fixed tag after its points are set; that tag is
		/// how the change handler, enumerations and label lookups recognise the scale bar.
		/// </summary>
		private void CreateMicronMarker1(int hMicronMarker, Color foreColor, Color backColor, float lineWidth,
		                                 short fillMode)
		{
			SetForeColor(hMicronMarker, foreColor, false);
			SetBackColor(hMicronMarker, backColor, false);
			DoAnnSetLineWidth(hMicronMarker, lineWidth, false);
			DoAnnSetFillMode(hMicronMarker, fillMode, false);

			AnnotationContainer.AnnShowLockedIcon = false;
			DoAnnSetTag(hMicronMarker, LeadAnnotationManager.MICRONMARKER_OBJECT_TAG);
			DoAnnSetUnit(hMicronMarker, ANN_UNIT_PIXELS, "", 0, false);
			DoAnnSetShowFlags(hMicronMarker, (short)LTANNLib.AnnObjectShowFlags.annLENGTH_BOTTOM, false);
		}

		/// <summary>
		/// True for the image-information texts and also for the scale bar and its label, so the
		/// text-colour action restyles all of them.
		/// </summary>
		private bool AnnObjectIsImageInformation(int hAnnObject)
		{
			bool bTestIsImageInformation = false;
			int tag = this.SafeAnnGetTag(hAnnObject);

			switch (tag)
			{
				case LeadAnnotationManager.MICRONMARKER_OBJECT_TAG:
				case LeadAnnotationManager.IMAGEINFO_CONTAINER_OBJECT_TAG:
				case LeadAnnotationManager.COLORIMAGEINFO2_CONTAINER_OBJECT_TAG:
				case LeadAnnotationManager.COLORIMAGEINFO3_CONTAINER_OBJECT_TAG:
				case LeadAnnotationManager.MICRONMARKERLABEL_OBJECT_TAG:
					bTestIsImageInformation = true;
					break;
			}

			return bTestIsImageInformation;
		}

		/// <summary>
		/// Measures the object's current text; handle 0 gives 0 x 0.
		/// </summary>
		private void GetAnnObjectTextWidthAndHeight(int hAnnObject, out float fTextWidth, out float fTextHeight)
		{
			fTextWidth = 0F;
			fTextHeight = 0F;

			if (hAnnObject != 0)
			{
				string annObjectString = this.DoAnnGetText(hAnnObject);
				this.GetTextWidthAndHeight(annObjectString, out fTextWidth, out fTextHeight);
			}
		}

		/// <summary>
		/// Measures with GDI+ on the container's window using AnnFontInfo scaled by 0.8, so a
		/// 48-point font is measured at 38.4 points. Gives 0 x 0 when there is no container.
		/// </summary>
		private void GetTextWidthAndHeight(string sText, out float fTextWidth, out float fTextHeight)
		{
			fTextWidth = 0F;
			fTextHeight = 0F;
			int iContainer = AnnotationContainer.AnnContainer;
			if (iContainer != 0)
			{
				IntPtr hWnd = new IntPtr(AnnotationContainer.AnnGetWnd(iContainer));
				Graphics gText = Graphics.FromHwnd(hWnd);
				SizeF stringSize = gText.MeasureString(sText, this.GetScaledFontFromAnnFontInfo(0.8F));
				gText.Dispose();
				fTextWidth = stringSize.Width;
				fTextHeight = stringSize.Height;
			}
		}

		//
		//	A scaling factor of 0.8 is applied to the ruler object text
		//	in order for it to align to the text height of the ruler
		//	length.
		//
		private Font GetScaledFontFromAnnFontInfo(float fScaleFactor)
		{
			FontStyle fontStyle = FontStyle.Regular;

			if (AnnFontInfo.bBold)
			{
				fontStyle |= FontStyle.Bold;
			}

			if (AnnFontInfo.bItalic)
			{
				fontStyle |= FontStyle.Italic;
			}

			if (AnnFontInfo.bStrikeThru)
			{
				fontStyle |= FontStyle.Strikeout;
			}

			if (AnnFontInfo.bUnderline)
			{
				fontStyle |= FontStyle.Underline;
			}

			return new Font(AnnFontInfo.sName, AnnFontInfo.fSize * fScaleFactor, fontStyle);
		}

		/// <summary>
		/// Name options are fetched into AnnNameOptions, edited there, and applied to the object by
		/// the closing AnnSetNameOptions call.
		/// </summary>
		private void SetAnnObjectNameFontInfo(int hAnnObject)
		{
			AnnotationContainer.AnnGetNameOptions(hAnnObject);
			AnnotationContainer.AnnNameOptions.EnableFontBold = AnnFontInfo.bBold;
			AnnotationContainer.AnnNameOptions.EnableFontItalic = AnnFontInfo.bItalic;
			AnnotationContainer.AnnNameOptions.FontName = AnnFontInfo.sName;
			AnnotationContainer.AnnNameOptions.FontSize = AnnFontInfo.fSize;
			AnnotationContainer.AnnNameOptions.EnableFontStrikeOut = AnnFontInfo.bStrikeThru;
			AnnotationContainer.AnnNameOptions.EnableFontUnderline = AnnFontInfo.bUnderline;
			AnnotationContainer.AnnSetNameOptions(hAnnObject);
		}

		/// <summary>
		/// A text object counts as a line label when its tag is positive and
		/// GetLineObjectFromLineLabelObject maps it to an object of the required line type.
		/// </summary>
		private bool AnnObjectIsLineLabel(int hObject, LTANNLib.AnnObjectType annRequiredLineType)
		{
			bool bAnnObjectIsLineLabel = false;

			if (this.DoAnnGetType(hObject) == LTANNLib.AnnObjectType.annTEXT)
			{
				int nObjectTag = this.SafeAnnGetTag(hObject);

				if (nObjectTag > 0)
				{
					int hLineObject = this.GetLineObjectFromLineLabelObject(hObject);
					if (hLineObject != 0)
					{
						bAnnObjectIsLineLabel = (this.DoAnnGetType(hLineObject) == annRequiredLineType);
					}
				}
			}

			return bAnnObjectIsLineLabel;
		}

		private int GetLineObjectFromLineLabelObject(int hRulerLabelObject)
		{
			int hLineObject = 0;
			int nLabelTag = this.SafeAnnGetTag(hRulerLabelObject);
			if (nLabelTag > 0)
			{
				if (nLabelTag >= LeadAnnotationManager.MICRONMARKER_OBJECT_TAG &&
				    nLabelTag <= AnnotationTagManager.MaximumFixedTag)
				{
					if (nLabelTag == LeadAnnotationManager.MICRONMARKERLABEL_OBJECT_TAG)
					{
						hLineObject = this.GetAnnotationFromTag(LeadAnnotationManager.MICRONMARKER_OBJECT_TAG);
					}
					else if (nLabelTag == LeadAnnotationManager.CALIB_RULERLABELCONTAINER_OBJECT_TAG)
					{
						hLineObject = this.GetAnnotationFromTag(LeadAnnotationManager.CALIB_RULERLABELCONTAINER_OBJECT_TAG);
					}
				}
				else
				{
					hLineObject = this.GetAnnotationFromTag(nLabelTag - 1);
				}
			}
			return hLineObject;
		}

		private bool AnnObjectIsRulerLabel(int hObject)
		{
			return this.AnnObjectIsLineLabel(hObject, LTANNLib.AnnObjectType.annRULER);
		}

		private bool AnnObjectIsArrowLabel(int hObject)
		{
			return AnnObjectIsLineLabel(hObject, LTANNLib.AnnObjectType.annARROW);
		}

		/// <summary>
		/// Only the right end changes: Y[1] is copied from Y[0] so the bar stays horizontal, and
		/// X[1] becomes X[0] plus the bar length in pixels. The end-tick size is reapplied from the
		/// view's end style first.
		/// </summary>
		private void GetMicronMarkerRightEndPointCoords(int hMicronMarker, float[] fX, float[] fY)
		{
			fY[1] = fY[0];

			// Allow customer defined length.
			this.SetRulerObjectGaugeLength(hMicronMarker,
				RulerGaugeLengthFromScaleBarEndStyleOption(View.ScaleBarEndStyle));

			float micronMarkerLength = (View.ScaleBarLengthMode ==
			                         AnnotationView.ScaleBarLengthModeOption.UserDefined
			                            ? this.UserDefinedMicronMarkerLengthInPixels()
			                            : this.DefaultMicronMarkerLengthInPixels());
			fX[1] = fX[0] + micronMarkerLength;
		}

		/// <summary>
		/// Places the scale bar near the top left: it starts one tenth of the smaller image side
		/// across, moved left by half the tick size, and one fifteenth down. Example: smaller side
		/// 600 with long ticks (600 / 22, about 27.3) starts at X about 46.4, Y 40, with the length
		/// added to X.
		/// </summary>
		private void GetMicronMarkerEndPointCoords(int hMicronMarker, float[] fX, float[] fY)
		{
			fX[0] = 100F;
			fX[1] = 100F;
			fY[0] = 50F;
			fY[1] = 50F;

			float fMinImageDimension = this.MinimumImageDimension;
			float fXStart = fMinImageDimension / 10;
			float fYStart = fMinImageDimension / 15;

			this.SetRulerObjectGaugeLength(hMicronMarker,		// Allow customer defined length.
				RulerGaugeLengthFromScaleBarEndStyleOption(View.ScaleBarEndStyle));

			float fLength = View.ScaleBarLengthMode == AnnotationView.ScaleBarLengthModeOption.UserDefined
				? this.UserDefinedMicronMarkerLengthInPixels()
				: this.DefaultMicronMarkerLengthInPixels();

			fX[0] = fXStart - (this.DoGetGaugeLength(hMicronMarker) / 2);
			fX[1] = fX[0] + fLength;
			fY[0] = fYStart;
			fY[1] = fYStart;
		}

		/// <summary>
		/// Converts the user's length from display units to pixels by dividing by the calibration
		/// value: 50 units at 0.25 units per pixel gives 200 pixels. Uncalibrated, the value is
		/// taken as pixels; a negative calibration value gives 0.
		/// </summary>
		private float UserDefinedMicronMarkerLengthInPixels()
		{
			float fMarkerLength = 0.0F;

			// Get the length from the user settings.
			float fMicronMarkerLength = Convert.ToSingle(View.ScaleBarUserDefLength);

			if (IsCalibrationValid)
			{
				float fMicronCalibrationValue = Convert.ToSingle(CalibrationValue);
				if (fMicronCalibrationValue > 0)
				{
					fMarkerLength = fMicronMarkerLength / fMicronCalibrationValue;
				}
			}
			else
			{
				fMarkerLength = fMicronMarkerLength;
			}

			return fMarkerLength;
		}

		private float DefaultMicronMarkerLengthInPixels()
		{
			float fCalibratedMicronMarkerLength;
			return DefaultMicronMarkerLengthInPixels(out fCalibratedMicronMarkerLength);
		}

		/// <summary>
		/// Aims for a bar one fifth of the image width, rounded to a 1, 2 or 5 step in display
		/// units; the out value is that rounded display length.
		/// </summary>
		private float DefaultMicronMarkerLengthInPixels(out float fCalibratedMicronMarkerLength)
		{
			return NearestAcceptableMicronMarkerLengthInPixels(this.ImageWidth / 5, out fCalibratedMicronMarkerLength);
		}

		/// <summary>
		/// Power of ten of a positive value, found by dividing by 10 while above 10 or multiplying
		/// by 10 while below 1. 250 gives 2, 0.03 gives -2, and zero or negative values give 0.
		/// </summary>
		private static int GetExponent(double dValue)
		{
			int nExponent = 0;

			if (dValue > 0)
			{
				if (dValue > 1)
				{
					while (dValue > 10)
					{
						nExponent++;
						dValue /= 10;
					}
				}
				else
				{
					while (dValue < 1)
					{
						nExponent--;
						dValue *= 10;
					}
				}
			}

			return nExponent;
		}

		/// <summary>
		/// Rounds to a 1, 2 or 5 step of the value's power of ten: a leading part above 4 becomes
		/// 5, above 1.7 becomes 2, otherwise 1. Examples: 160 has leading part 1.6 and gives 100;
		/// 380 gives 200; 60 gives 50.
		/// </summary>
		private static float NearestAcceptableMicronMarkerLengthValue(float fCurrentMicronMarkerLengthValue)
		{
			double dMultiplier = Convert.ToDouble(GetExponent(Convert.ToDouble(fCurrentMicronMarkerLengthValue)));
			float fBaseMultiplier = Convert.ToSingle(Math.Pow(10.0, dMultiplier));
			float fModifier = fCurrentMicronMarkerLengthValue / fBaseMultiplier;
			// Get to here the exponent is correct, but the multipler needs to be 1, 2 or 5 as appropriate.

			if (fModifier > 4.0F)
			{
				fModifier = 5.0F;
			}
			else
			{
				if (fModifier > 1.7F)
				{
					fModifier = 2.0F;
				}
				else
				{
					fModifier = 1.0F;
				}
			}
			return fModifier * fBaseMultiplier;
		}

		/// <summary>
		/// Rounds in display units and converts back to pixels. Example: a proposed 200 pixels at
		/// 0.3 units per pixel is 60 units, rounded to 50, so the bar is about 166.7 pixels and the
		/// out value is 50. Uncalibrated, pixels are rounded directly, so 200 stays 200.
		/// </summary>
		private float NearestAcceptableMicronMarkerLengthInPixels(float fProposedMicronMarkerLengthInPixels,
		                                                          out float fCalibratedMicronMarkerLength)
		{
			float fMicronMarkerLengthInPixels;
			if (IsCalibrationValid)
			{
				float fMicronCalibrationValue = Convert.ToSingle(CalibrationValue);
				float fProposedCalibratedMicronMarkerLength = fProposedMicronMarkerLengthInPixels *
				                                              fMicronCalibrationValue;
				fCalibratedMicronMarkerLength = NearestAcceptableMicronMarkerLengthValue(
					fProposedCalibratedMicronMarkerLength);
				fMicronMarkerLengthInPixels = fCalibratedMicronMarkerLength / fMicronCalibrationValue;
			}
			else
			{
				fCalibratedMicronMarkerLength = NearestAcceptableMicronMarkerLengthValue(
					fProposedMicronMarkerLengthInPixels);
				fMicronMarkerLengthInPixels = fCalibratedMicronMarkerLength;
			}
			return fMicronMarkerLengthInPixels;
		}

		/// <summary>
		/// Maps the view's end style to a gauge; any other option leaves gaugeNone, which
		/// GetActualGaugeLength turns into zero.
		/// </summary>
		private static RulerGaugeLength RulerGaugeLengthFromScaleBarEndStyleOption(ScaleBarEndStyleOption sbeOpt)
		{
			RulerGaugeLength rgl = RulerGaugeLength.gaugeNone;

			switch (sbeOpt)
			{
				case ScaleBarEndStyleOption.Short:
					rgl = RulerGaugeLength.gaugeShort;
					break;
				case ScaleBarEndStyleOption.Medium:
					rgl = RulerGaugeLength.gaugeMedium;
					break;
				case ScaleBarEndStyleOption.Long:
					rgl = RulerGaugeLength.gaugeLong;
					break;
			}
			return rgl;
		}

		private void SetRulerObjectGaugeLength(int hRulerObject, RulerGaugeLength rgl)
		{
			float fGaugeLength = GetActualGaugeLength(rgl);
			DoSetGaugeLength(hRulerObject, fGaugeLength, false);
		}

		/// <summary>
		/// Tick size as a fraction of the smaller image side: for 660 pixels, short is 10, medium
		/// 20 and long 30.
		/// </summary>
		private float GetActualGaugeLength(RulerGaugeLength rgl)
		{

			float fGaugeLength = 0.0F;
      float fMinImageDimension = this.MinimumImageDimension;

			switch (rgl)
			{
				case RulerGaugeLength.gaugeShort:
					fGaugeLength = fMinImageDimension / 66;
					break;
				case RulerGaugeLength.gaugeMedium:
					fGaugeLength = fMinImageDimension / 33;
					break;
				case RulerGaugeLength.gaugeLong:
					fGaugeLength = fMinImageDimension / 22;
					break;
			}
			return fGaugeLength;
		}

		#endregion

		#region Public wrapper functions

		/// <summary>
		/// The container creates the object and exposes its handle through AnnObject, read right
		/// after the call.
		/// </summary>
		private int SafeAnnCreate(short iType, bool bAutoInsert, bool bVisible)
		{
			AnnotationContainer.AnnCreate(iType, bAutoInsert, bVisible);
			return AnnotationContainer.AnnObject;
		}


		public void Delete(int hAnnObject)
		{
			// We need to ignore the AnnDestroy event because we know who's calling it.
			bool autoConnected = ConnectAnnotationDeletedEvent(false);
			AnnotationContainer.AnnDestroy(hAnnObject, (short)0);
			// The value returned by the first call is passed back, so the event connection ends in
			// the state it had before.
			ConnectAnnotationDeletedEvent(autoConnected);
		}

		//
		// Set the global image tag maximum.
		//
		private int GetMaximumCurrentUserObjectTag()
		{
			// Reset first so the running maximum starts at zero; with no user tags the result is
			// 0.
			_maximumCurrentUserObjectTag = 0;
			this.DoAnnEnumerateAction(AnnEnumerateActions.actGetMaximumCurrentUserObjectTag);
			return _maximumCurrentUserObjectTag;
		}

		/// <summary>
		/// Publishes the ruler length to the view rounded by Convert.ToInt32, which rounds halves
		/// to even (152.5 gives 152), then refreshes the label from the view's reference length.
		/// </summary>
		public void DisplayCalibrationRulerPixelCount(int hCalibrationRulerObject, int hCalibrationRulerLabelObject)
		{
			double dblLength = this.DoAnnGetDistance(hCalibrationRulerObject);

			View.CalibrationRulerPixelCount = Convert.ToInt32(dblLength);

			this.DoAnnSetText(hCalibrationRulerLabelObject, this.CalibrationRulerLabelText(), false);
		}

		public string CalibrationRulerLabelText()
		{
			// Two decimals with group separators in the user's culture (1000 shows as 1,000.00
			// under en-US), then the view's unit abbreviation.
			return string.Format("{0} {1}", View.CalibrationRulerLength.ToString("N2", _textFormatter), View.AbbreviatedCalibrationUnitsString);
		}

		public int GetNextAvailableUserObjectTag()
		{
			// Each call takes a new tag from whichever generator is current.
			return _tagGenerator.GetNextTag();
		}

		public void SetNextAvailableUserObjectTagFromCurrentAnnotation()
		{
			// Replaces the generator with one built from the highest tag now present outside the
			// reserved range, found by enumeration.
			_tagGenerator = new AnnotationTagManager(GetMaximumCurrentUserObjectTag());
		}

		/// <summary>
		/// Used for updating the Image Information text objects.
		/// </summary>
		public void UpdateImageInformationObject(int tag, string text, AnnTextObjectPos position)
		{
			// Reuses the object with this tag; otherwise creates a locked text object styled from
			// the view and AnnFontInfo and gives it the tag, so later calls find it again.
			int hAnnObject = this.GetAnnotationFromTag(tag);
			if (hAnnObject == 0)
			{
				// Create new annotation.
				hAnnObject = this.SafeAnnCreate((short)LTANNLib.AnnObjectType.annTEXT, true, true);

				DoAnnSetDefaults(hAnnObject, 0);

				DoAnnSetFillMode(hAnnObject, GetCurrentAnnFillMode(), false);
				this.SetForeColor(hAnnObject, View.TextColor, false);
				this.SetBackColor(hAnnObject, View.TextBackColor, false);
				this.SetAnnObjectFontInfo(hAnnObject);
				AnnotationContainer.AnnShowLockedIcon = false; 
				this.DoAnnLock(hAnnObject, AnnotationLockKey, false);
				this.DoAnnSetTag(hAnnObject, tag);
			}

			// This will now be valid whether a new object has been created or an old one has been selected.

			// Set the text.
			this.DoAnnSetText(hAnnObject, text, false);

			// Set the position.
			this.SetTextObjectPosition(hAnnObject, position);
		}

		/// <summary>
		/// Creation runs with _creatingCalibrationRuler set so the create handler leaves the ruler
		/// alone; the ruler is then styled, laid across the middle of the image and given the fixed
		/// calibration tag. Returns 0 when the container creates nothing.
		/// </summary>
		public int CreateCalibrationRuler()
		{
			_creatingCalibrationRuler = true;
			int hCalibrationRuler = this.SafeAnnCreate((short)LTANNLib.AnnObjectType.annRULER, true, true);
			_creatingCalibrationRuler = false;

			if (hCalibrationRuler != 0)
			{
				this.DoAnnSetDefaults(hCalibrationRuler, 0);
				SetForeColor(hCalibrationRuler, View.LineColor, false);
				SetBackColor(hCalibrationRuler, View.TextBackColor, false);
				DoAnnSetLineWidth(hCalibrationRuler, (float)View.LineWidth, false);
				DoAnnSetFillMode(hCalibrationRuler, GetCurrentAnnFillMode(), false);
				this.SetAnnObjectFontInfo(hCalibrationRuler);
				this.SetCalibrationRulerToDefaultPosition(hCalibrationRuler);
				this.DoAnnSetShowFlags(hCalibrationRuler, (short)LTANNLib.AnnObjectShowFlags.annLENGTH_BOTTOM, false);
				this.DoAnnSetTag(hCalibrationRuler, LeadAnnotationManager.CALIB_RULERSHAREDOBJ_TAG);
				this.DoAnnSetUnit(hCalibrationRuler, ANN_UNIT_PIXELS, "", 0, false);
			}
			return hCalibrationRuler;
		}

		/// <summary>
		/// Points are computed and set first, then the styling and fixed tag are applied. The label
		/// is created only after the bar carries MICRONMARKER_OBJECT_TAG, because
		/// UpdateRulerObjectLabel reaches it through that tag; the label is then filled, placed and
		/// locked with AnnotationLockKey.
		/// </summary>
		public void CreateMicronMarker()
		{
			_creatingMicronMarker = true;
			int hMicronMarker = this.SafeAnnCreate((short)LTANNLib.AnnObjectType.annRULER, true, true);
			_creatingMicronMarker = false;
			if (hMicronMarker != 0)
			{
				DoAnnSetDefaults(hMicronMarker, 0);
				SetAnnObjectNameFontInfo(hMicronMarker);

				float[] verticalCoords = new float[LeadAnnotationManager.LTANN_MAX_POINTS];
				float[] horizontalCoords = new float[LeadAnnotationManager.LTANN_MAX_POINTS];
				// GetMicronMarkerEndPointCoords fills its first array with X values, so
				// verticalCoords holds X here and is passed as X to DoAnnSetPoints.
				this.GetMicronMarkerEndPointCoords(hMicronMarker, verticalCoords, horizontalCoords);
				this.DoAnnSetPoints(hMicronMarker, verticalCoords, horizontalCoords, LeadAnnotationManager.LTANN_MAX_POINTS);

				CreateMicronMarker1(hMicronMarker,
					View.TextColor,
					View.TextBackColor,
					(float)View.LineWidth,
					GetCurrentAnnFillMode());

				int hMicronMarkerLabelObject = this.CreateLabelWithTag(LeadAnnotationManager.MICRONMARKERLABEL_OBJECT_TAG);
				this.UpdateRulerObjectLabel(hMicronMarker);

				AnnotationContainer.AnnShowLockedIcon = false; 
				this.DoAnnLock(this.GetAnnotationFromTag(LeadAnnotationManager.MICRONMARKERLABEL_OBJECT_TAG), LeadAnnotationManager.AnnotationLockKey, false);
			}
		}

		/// <summary>
		/// Recomputes the scale bar only when one exists; otherwise does nothing.
		/// </summary>
		public void UpdateMicronMarkerLengthIfDisplayed()
		{
			int hMicronMarker = this.GetAnnotationFromTag(LeadAnnotationManager.MICRONMARKER_OBJECT_TAG);
			if (hMicronMarker != 0)
			{
				this.UpdateMicronMarkerLength(hMicronMarker);
			}
		}

		/// <summary>
		/// Like the other count methods, zeroes _objectCounter, lets the enumeration add to it and
		/// returns the total.
		/// </summary>
		public int GetTotalAnnotationObjectCount()
		{
			_objectCounter = 0;
			this.DoAnnEnumerateAction(AnnEnumerateActions.actCountAllAnnotationObjects);
			return _objectCounter;
		}

		public int GetTotalVisibleAnnotationObjectCount()
		{
			_objectCounter = 0;
			this.DoAnnEnumerateAction(AnnEnumerateActions.actCountAllVisibleAnnotationObjects);
			return _objectCounter;
		}

		/// <summary>
		/// Calibrated lengths get one extra decimal place for each power of ten below 1, so small
		/// values keep significant digits: 10 pixels at 0.005 units per pixel is 0.05, exponent -2,
		/// so four places give 0.0500. Uncalibrated, the pixel length uses the requested places and
		/// " pp".
		/// </summary>
		public string GetRulerLengthAsString(int hRulerObject, int nDecimalPlaces)
		{
			string stLength;
			double dLength = this.DoAnnGetDistance(hRulerObject);

			if (IsCalibrationValid)
			{
				double dLengthInCalibratedUnits = dLength * CalibrationValue;

				// It is possible that the calibration value is low enough that the no. of DPs will have to be increased to 
				// cope with the whole number part of the measurement.
				int nWholeNumberExponent = GetExponent(dLengthInCalibratedUnits);
				if (nWholeNumberExponent < 0)		// True if lengthInCalibUnits < 1.
				{
					nDecimalPlaces += (-nWholeNumberExponent);	// Increase no. of DP.
				}

				string decimalStr = "N" + nDecimalPlaces.ToString(_textFormatter);
				stLength = dLengthInCalibratedUnits.ToString(decimalStr, _textFormatter) + " " + CalibrationUnits;
			}
			else
			{
				string decimalStr = "N" + nDecimalPlaces.ToString(_textFormatter);
				stLength = dLength.ToString(decimalStr, _textFormatter) + " pp";
			}
			return stLength;
		}

		public bool AnnotationObjectWithTagExists(int nAnnObjectTag)
		{
			return this.GetAnnotationFromTag(nAnnObjectTag) != 0;
		}

		/// <summary>
		/// Drawing modes set their tool and clear the selection first; any mode not listed selects
		/// the select tool and keeps the current selection.
		/// </summary>
		public void SetLineDrawMode(LineDrawMode mode)
		{
			var lineDrawn = true;
			switch (mode)
			{
				case LineDrawMode.LineWithArrow:
					AnnotationContainer.AnnTool = LTANNLib.AnnToolConstants.annARROW;
					break;

				case LineDrawMode.LineOnly:
					AnnotationContainer.AnnTool = LTANNLib.AnnToolConstants.annLINE;
					break;

				case LineDrawMode.DistanceLine:
					AnnotationContainer.AnnTool = LTANNLib.AnnToolConstants.annRULER;
					break;
				
				case LineDrawMode.FreehandLine:
					AnnotationContainer.AnnTool = LTANNLib.AnnToolConstants.annFREEHAND;
					break;

				default:
					AnnotationContainer.AnnTool = LTANNLib.AnnToolConstants.annSELECT;
					lineDrawn = false;
					break;
			}

			if (lineDrawn)
			{
				this.UnSelectAll();
			}
		}

		public int GetAnnotationFromTag(int tag)
		{
			int hNextAvailableAnnotation = 0;
			int hContainer = AnnotationContainer.AnnContainer;

			// With no container handle the result is 0.
			if (hContainer != 0)
			{
				int nSearchResult = AnnotationContainer.AnnGetObjectFromTag(hContainer, tag, false);

				// AnnotationContainer.AnnTagObject returns a handle to the actual annotation object
				// referenced by tag or the next higher tagged object otherwise. hNextAvailableAnnotation
				// is assigned zero if nothing was found. Do not use hNextAvailableAnnotation if nSearchResult
				// is zero!!
				if (nSearchResult == 0)
				{
					hNextAvailableAnnotation = AnnotationContainer.AnnTagObject;
				}
			}

			return hNextAvailableAnnotation;
		}

		/// <summary>
		/// Handle 0 gives (AnnObjectType)(-1) without querying the container, so comparisons with
		/// real types are false.
		/// </summary>
		public LTANNLib.AnnObjectType DoAnnGetType(int hAnnObject)
		{
			LTANNLib.AnnObjectType annObjectType = (LTANNLib.AnnObjectType)(-1);
			if (hAnnObject != 0)
			{
				AnnotationContainer.AnnGetType(hAnnObject);
				annObjectType = AnnotationContainer.AnnType;
			}
			return annObjectType;
		}

		/// <summary>
		/// Straight-line distance between a ruler's two points: (0, 0) to (3, 4) gives 5.
		/// Non-rulers and rulers not reporting two points give 0.
		/// </summary>
		public double DoAnnGetDistance(int hAnnObject)
		{
			double length = 0.0;
			if (this.DoAnnGetType(hAnnObject) == LTANNLib.AnnObjectType.annRULER)
			{
				AnnotationContainer.AnnGetPointCount(hAnnObject);
				int nPoints = AnnotationContainer.AnnPointCount;
				if (nPoints == 2)	// Rulers only have 2 points.
				{
					float[] pointCoordsX = new float[nPoints];
					float[] pointCoordsY = new float[nPoints];
					this.DoAnnGetPoints(hAnnObject, ref pointCoordsX, ref pointCoordsY, nPoints);
					double dblX = Convert.ToDouble(pointCoordsX[nPoints - 1] - pointCoordsX[0]);
					double dblY = Convert.ToDouble(pointCoordsY[nPoints - 1] - pointCoordsY[0]);
					length = Math.Sqrt(dblX * dblX + dblY * dblY);
				}
			}
			return length;
		}

		/// <summary>
		/// Reads the first pointCount X and Y values through float variants; both arrays must hold
		/// at least pointCount items.
		/// </summary>
		public void DoAnnGetPoints(int hAnnObject, ref float[] xPoints, ref float[] yPoints, int pointCount)
		{
			LTRASTERVARIANTLib.LEADRasterVariant vaPointsX = new LTRASTERVARIANTLib.LEADRasterVariantClass();
			LTRASTERVARIANTLib.LEADRasterVariant vaPointsY = new LTRASTERVARIANTLib.LEADRasterVariantClass();

			vaPointsX.Type = LTRASTERVARIANTLib.ValueType.VALUE_FLOAT;
			vaPointsX.ItemCount = pointCount;

			vaPointsY.Type = LTRASTERVARIANTLib.ValueType.VALUE_FLOAT;
			vaPointsY.ItemCount = pointCount;

			AnnotationContainer.AnnGetPointX(hAnnObject, vaPointsX);
			AnnotationContainer.AnnGetPointY(hAnnObject, vaPointsY);

			for (int iCounter = 0; iCounter < pointCount; iCounter++)
			{
				xPoints[iCounter] = vaPointsX.get_FloatItemValue(iCounter);
				yPoints[iCounter] = vaPointsY.get_FloatItemValue(iCounter);
			}
		}

		/// <summary>
		/// Index 0 holds the rectangle's left and top and index 1 its width and height, not a
		/// second point; DoAnnSetPointsForShapes uses the same layout.
		/// </summary>
		public void DoAnnGetPointsForExtendedText(int hAnnObject, ref float[] xPoints, ref float[] yPoints
		                                          )
		{
			xPoints[0] = this.AnnotationContainer.get_AnnRectLeft(hAnnObject);
			yPoints[0] = this.AnnotationContainer.get_AnnRectTop(hAnnObject);
			xPoints[1] = this.AnnotationContainer.get_AnnRectWidth(hAnnObject);
			yPoints[1] = this.AnnotationContainer.get_AnnRectHeight(hAnnObject);
		}

		/// <summary>
		/// Copies the arrays into float variants of pointCount items and sets both in one call.
		/// </summary>
		public void DoAnnSetPoints(
			int hAnnObject, float[] pointsArrayX, float[] pointsArrayY, int pointCount)
		{
			LTRASTERVARIANTLib.LEADRasterVariant vaPointsX = new LTRASTERVARIANTLib.LEADRasterVariantClass();
			LTRASTERVARIANTLib.LEADRasterVariant vaPointsY = new LTRASTERVARIANTLib.LEADRasterVariantClass();

			vaPointsX.Type = LTRASTERVARIANTLib.ValueType.VALUE_FLOAT;
			vaPointsX.ItemCount = pointCount;

			vaPointsY.Type = LTRASTERVARIANTLib.ValueType.VALUE_FLOAT;
			vaPointsY.ItemCount = pointCount;

			for (int iCounter = 0; iCounter < pointCount; iCounter++)
			{
				vaPointsX.set_FloatItemValue(iCounter, pointsArrayX[iCounter]);
				vaPointsY.set_FloatItemValue(iCounter, pointsArrayY[iCounter]);
			}

			AnnotationContainer.AnnSetPoints(hAnnObject, vaPointsX, vaPointsY, pointCount);
		}

		public void DoAnnSetPointsForShapes(
			int hAnnObject, float[] pointsArrayX, float[] pointsArrayY)
		{
			AnnotationContainer.set_AnnRectTop(hAnnObject, pointsArrayY[0]);
			AnnotationContainer.set_AnnRectLeft(hAnnObject, pointsArrayX[0]);
			AnnotationContainer.set_AnnRectWidth(hAnnObject, pointsArrayX[1]);
			AnnotationContainer.set_AnnRectHeight(hAnnObject, pointsArrayY[1]);
		}

		public float DoGetGaugeLength(int hAnnObject)
		{
			return AnnotationContainer.AnnGetGaugeLength(hAnnObject);
		}

		public void DoSetGaugeLength(int hAnnObject, float length, bool flag)
		{
			AnnotationContainer.AnnSetGaugeLength(hAnnObject, length, flag);
		}

		public void DoAnnSetFontBold(int hAnnObject, bool isBold, bool flag)
		{
			AnnotationContainer.AnnSetFontBold(hAnnObject, isBold, flag);
		}

		public void DoAnnSetFontItalic(int hAnnObject, bool isItalic, bool flag)
		{
			AnnotationContainer.AnnSetFontItalic(hAnnObject, isItalic, flag);
		}

		public void DoAnnSetFontName(int hAnnObject, string fontName, bool flag)
		{
			AnnotationContainer.AnnSetFontName(hAnnObject, fontName, flag);
		}

		public void DoAnnSetFontSize(int hAnnObject, float fontSize, bool flag)
		{
			AnnotationContainer.AnnSetFontSize(hAnnObject, fontSize, flag);
		}

		public void DoAnnSetFillMode(int hAnnObject, short fillMode, bool flag)
		{
			AnnotationContainer.AnnSetFillMode(hAnnObject, fillMode, flag);
		}

		/// <summary>
		/// Gets the back color from the annotation object.
		/// </summary>
		/// <param name="hAnnObject">The annotation object</param>
		public Color GetBackColor(int hAnnObject)
		{
			// Colours cross the COM boundary as OLE colour values, converted with ColorTranslator
			// in both directions.
			return ColorTranslator.FromOle((int)AnnotationContainer.AnnGetBackColor(hAnnObject));
		}

		/// <summary>
		/// Sets the back color of the annotation object.
		/// </summary>
		/// <param name="hAnnObject">The annotation object</param>
		/// <param name="color">The new back color for the annotation</param>
		public void SetBackColor(int hAnnObject, Color color, bool flag)
		{
			AnnotationContainer.AnnSetBackColor(hAnnObject, (uint)ColorTranslator.ToOle(color), flag);
		}

		/// <summary>
		/// Gets the fore color of the current annotation object.
		/// </summary>
		/// <param name="hAnnObject">The annotation object.</param>
		/// <returns>Fore color of the annotationObject.</returns>
		public Color GetForeColor(int hAnnObject)
		{
			return ColorTranslator.FromOle((int)AnnotationContainer.AnnGetForeColor(hAnnObject));
		}

		/// <summary>
		/// Sets the fore color of the current annotation object.
		/// </summary>
		/// <param name="hAnnObject">The annotation object.</param>
		/// <param name="color">The new fore color.</param>
		/// <param name="flag">The usual Lead-speak WTF.</param>
		public void SetForeColor(int hAnnObject, Color color, bool flag)
		{
			AnnotationContainer.AnnSetForeColor(hAnnObject, (uint)ColorTranslator.ToOle(color), flag);
		}

		public float DoAnnGetLineWidth(int hAnnObject)
		{
			float lineWidth = 0;
			// Handle 0 gives width 0 without querying.
			if (hAnnObject != 0)
			{
				lineWidth = AnnotationContainer.AnnGetLineWidth(hAnnObject);
			}
			return lineWidth;
		}

		public void DoAnnSetLineWidth(int hAnnObject, float lineWidth, bool flag)
		{
			AnnotationContainer.AnnSetLineWidth(hAnnObject, lineWidth, flag);
		}

		/// <summary>
		/// Gets the text associated with an annotation. The value for the text can return an empty string if the
		/// object is new and has never been assigned a value.
		/// </summary>
		/// <param name="hAnnObject">The annotation object.</param>
		/// <returns>The string value for the given annotation type if it has one set.</returns>
		public string DoAnnGetText(int hAnnObject)
		{
			return AnnotationContainer.AnnGetText(hAnnObject);
		}

		public void DoAnnSetText(int hAnnObject, string setText, bool flag)
		{
			AnnotationContainer.AnnSetText(hAnnObject, setText, flag);
		}

		private bool IsSelected(int hAnnObject)
		{
			// Handle 0 counts as not selected.
			return hAnnObject != 0 &&
				AnnotationContainer.AnnGetSelected(hAnnObject);
		}

		private void DoAnnSetSelected(int hAnnObject, bool isSelected, bool flag)
		{
			if (hAnnObject != 0)
			{
				AnnotationContainer.AnnSetSelected(hAnnObject, isSelected, flag);
			}
		}

		public void DoAnnSetVisible(int hAnnObject, bool isVisible, short flag, string sText)
		{
			AnnotationContainer.AnnSetVisible(hAnnObject, isVisible, flag, sText);
		}

		public int SafeAnnGetTag(int hAnnObject)
		{
			// Method errors are switched off around AnnGetTag and then restored, so a failing tag
			// query does not surface as a method error; the tag is read from AnnTag afterwards.
			bool bShowingMethodErrors = AnnotationContainer.EnableMethodErrors;
			AnnotationContainer.EnableMethodErrors = false;

			AnnotationContainer.AnnGetTag(hAnnObject);

			AnnotationContainer.EnableMethodErrors = bShowingMethodErrors;

			return AnnotationContainer.AnnTag;
		}

		public short DoAnnSetTag(int annotation, int newTag)
		{
			return AnnotationContainer.AnnSetTag(annotation, newTag);
		}

		public void DoAnnRotate(bool isCenter, float centerX, float centerY, float angle, bool flag)
		{
			AnnotationContainer.AnnRotate(isCenter, centerX, centerY, angle, flag);
		}

		public void DoAnnLock(int hAnnObject, string key, bool flag)
		{
			AnnotationContainer.AnnLock(hAnnObject, key, flag);
			// The locked icon is hidden after every lock and unlock, so locked objects are drawn
			// without it.
			AnnotationContainer.AnnShowLockedIcon = false;
		}

		public void DoAnnUnlock(int hAnnObject, string key)
		{
			AnnotationContainer.AnnUnlock(hAnnObject, key);
			AnnotationContainer.AnnShowLockedIcon = false;
		}

		public void DoAnnSetShowFlags(int hAnnObject, short showFlags, bool flag)
		{
			AnnotationContainer.AnnSetShowFlags(hAnnObject, showFlags, flag);
		}

		public void DoAnnSetUnit(int hAnnObject, short unit, string sUnit, short precision, bool flag)
		{
			AnnotationContainer.AnnSetUnit(hAnnObject, unit, sUnit, precision, flag);
		}

		public float DoAnnGetRectangleLeft(int hAnnObject)
		{
			return AnnotationContainer.get_AnnRectLeft(hAnnObject);
		}

		public void DoAnnSetRectangleLeft(int hAnnObject,
		                                  float val)
		{
			this.AnnotationContainer.set_AnnRectLeft(hAnnObject, val);
		}

		public float DoAnnGetRectangleTop(int hAnnObject)
		{
			return AnnotationContainer.get_AnnRectTop(hAnnObject);
		}

		public void DoAnnSetRectangleTop(int hAnnObject, float value)
		{
			this.AnnotationContainer.set_AnnRectTop(hAnnObject, value);
		}

		public void DoAnnSetBitmap(int hAnnObject, object rasterView, bool flag)
		{
			AnnotationContainer.AnnSetBitmap(hAnnObject, rasterView, flag);
		}

		/// <summary>
		/// Loads with _currentAnnCreateCause set to Loading so the create handler leaves loaded
		/// objects as stored, then cleans up labels and confines every object to the container.
		/// Access violations and null references are swallowed, and refused access shows a message
		/// naming the file without its extension. The cause returns to Drawing whether or not the
		/// load succeeds.
		/// </summary>
		public void LoadAnnotationFile(string annotationFilename)
		{
			try
			{
				this._currentAnnCreateCause = AnnCreateCause.Loading;
				AnnotationContainer.AnnLoad(annotationFilename, 0);
				DeleteUnaccompaniedLineLabels(0);
				this.RestrictAnnotationToImageBounds();
			}
			catch (AccessViolationException)
			{ }
			catch (NullReferenceException)
			{ }
			catch (UnauthorizedAccessException)
			{
				this.Module.ShowUnauthorizedAnnotationFileAccessMessageBox(
					System.IO.Path.GetFileNameWithoutExtension(annotationFilename));
			}
			finally
			{
				this._currentAnnCreateCause = AnnCreateCause.Drawing;
				AnnotationContainer.AnnShowLockedIcon = true;
				AnnotationContainer.AnnShowLockedIcon = false;
			}
		}

		public bool AnnObjectWithTagIsTransparent(int nObjectTag)
		{
			bool bTestAnnObjectIsTransparent = false;

			int hAnnObject = this.GetAnnotationFromTag(nObjectTag);
			if (hAnnObject != 0)
			{
				bTestAnnObjectIsTransparent = this.AnnObjectIsTransparent(hAnnObject);
			}

			return bTestAnnObjectIsTransparent;
		}

		#endregion // Public wrapper functions

		#region Local wrapper functions

		/// <summary>
		/// Returns the existing object with the tag, or creates an empty text object while
		/// annotation events are disconnected, then restores the previous connection state.
		/// </summary>
		internal int CreateLabelWithTag(int tag)
		{
			int hLabel = this.GetAnnotationFromTag(tag);
			if (hLabel == 0)
			{
				bool reconnectAnnotationEvents = this.ConnectAnnotationEvents(false);
				hLabel = this.SafeAnnCreate((short)LTANNLib.AnnObjectType.annTEXT, true, true);
				this.DoAnnSetTag(hLabel, tag);
				this.DoAnnSetText(hLabel, string.Empty, false);
				this.ConnectAnnotationEvents(reconnectAnnotationEvents);
			}
			return hLabel;
		}

		/// <summary>
		/// The label tag is the line's tag plus one: a line tagged 57 has label 58. Untagged lines
		/// give 0.
		/// </summary>
		public int GetLabelObjectTag(int hLineObject)
		{
			int hLabelTag = 0;
			int nLineObjectTag = this.SafeAnnGetTag(hLineObject);
			if (nLineObjectTag != 0)
			{
				hLabelTag = nLineObjectTag + 1;
			}
			return hLabelTag;
		}

		/// <summary>
		/// The scale bar's label uses its fixed tag; any other line's label is the object tagged
		/// one higher. Returns 0 when there is none.
		/// </summary>
		public int GetLabelObject(int hLineObject)
		{
			int hLabel = 0;
			if (this.SafeAnnGetTag(hLineObject) == LeadAnnotationManager.MICRONMARKER_OBJECT_TAG)
			{
				hLabel = this.GetAnnotationFromTag(LeadAnnotationManager.MICRONMARKERLABEL_OBJECT_TAG);
			}
			else
			{
				int hLabelTag = this.GetLabelObjectTag(hLineObject);
				if (hLabelTag != 0)
				{
					hLabel = this.GetAnnotationFromTag(hLabelTag);
				}
			}
			return hLabel;
		}

		public int GetLineAnnotationCount()
		{
			_objectCounter = 0;
			this.DoAnnEnumerateAction(AnnEnumerateActions.actCountLineObjectsOnly);
			return _objectCounter;
		}

		/// <summary>
		/// Sizes the label to its text and centres it horizontally over the ruler's bounding
		/// rectangle. The scale bar's label sits above the bar by the text height plus the line
		/// width; other labels are centred vertically. Example: rectangle left 100, width 200, top
		/// 50, height 40, text 60 x 20: left 170, top 60.
		/// </summary>
		public void PositionRulerLabelObject(int hRulerObject, int hRulerLabelObject)
		{
			// Set the label position based on whether it's a mono micon marker, or a ruler.
			float fRulerObjMiddleCoord;

			bool isMicronMarker = this.SafeAnnGetTag(hRulerObject) == LeadAnnotationManager.MICRONMARKER_OBJECT_TAG;

			// Set the ruler label width to be the same as the text width.
			float fTextWidth;
			float fTextHeight;
			this.GetAnnObjectTextWidthAndHeight(hRulerLabelObject, out fTextWidth, out fTextHeight);
			float fRulerLeft = this.DoAnnGetRectangleLeft(hRulerObject);
			float fRulerTop = this.DoAnnGetRectangleTop(hRulerObject);

			float fRulerWidth = this.DoAnnGetRectangleWidth(hRulerObject);
			float fRulerHeight = this.DoAnnGetRectangleHeight(hRulerObject);

			float fTop;

			float fRulerLabelWidth = fTextWidth;
			float fRulerLabelHeight = fTextHeight;
			float fRulerLabelLeft = fRulerLeft + ((fRulerWidth - fTextWidth) / 2);

			if (isMicronMarker)
			{
				float fRulerLabelBorder = this.DoAnnGetLineWidth(hRulerObject);
				fTop = fRulerTop - (fTextHeight + fRulerLabelBorder);
			}
			else
			{
				// Place it on the middle of the ruler.
				fRulerObjMiddleCoord = fRulerTop + ((fRulerHeight - fTextHeight) / 2);
				fTop = fRulerObjMiddleCoord;
			}

			this.SetLabelTopLeft(hRulerLabelObject, fRulerLabelWidth, fRulerLabelHeight,
				fRulerLabelLeft, fTop);
		}

		public int GetSelectedArrowObjectCount()
		{
			_objectCounter = 0;
			this.DoAnnEnumerateAction(AnnEnumerateActions.actCountSelectedArrowObjects);
			return _objectCounter;
		}

		public short GetCurrentAnnFillMode()
		{
			// Maps the view's FontTransparent setting to transparent fill, otherwise opaque.
			return View.FontTransparent ? (short)LTANNLib.AnnFillMode.annTRANSPARENT : (short)LTANNLib.AnnFillMode.annOPAQUE;
		}

		/// <summary>
		/// Same as GetScaledFontFromAnnFontInfo without scaling; the caller receives a new Font
		/// each time.
		/// </summary>
		public Font GetFontFromAnnFontInfo()
		{
			FontStyle fontStyle = FontStyle.Regular;

			if (AnnFontInfo.bBold)
			{
				fontStyle |= FontStyle.Bold;
			}

			if (AnnFontInfo.bItalic)
			{
				fontStyle |= FontStyle.Italic;
			}

			if (AnnFontInfo.bStrikeThru)
			{
				fontStyle |= FontStyle.Strikeout;
			}

			if (AnnFontInfo.bUnderline)
			{
				fontStyle |= FontStyle.Underline;
			}

			return new Font(AnnFontInfo.sName,
				AnnFontInfo.fSize,
				fontStyle);
		}

		/// <summary>
		/// Fills the caller's struct, passed by ref, with the object's current font settings.
		/// </summary>
		public void GetAnnObjectFontInfoToStruct(int hAnnObject,
		                                         ref tagAnnFontInfo afi)
		{
			afi.bBold = this.DoAnnGetFontBold(hAnnObject);
			afi.bItalic = this.DoAnnGetFontItalic(hAnnObject);
			afi.sName = this.DoAnnGetFontName(hAnnObject);
			afi.fSize = this.DoAnnGetFontSize(hAnnObject);
			afi.bStrikeThru = this.DoAnnGetFontStrikeThrough(hAnnObject);
			afi.bUnderline = this.DoAnnGetFontUnderline(hAnnObject);
		}

		/// <summary>
		/// Writes each AnnFontInfo member to the object; AnnFontInfo itself is unchanged.
		/// </summary>
		public void SetAnnObjectFontInfo(int hAnnObject)
		{
			this.DoAnnSetFontBold(hAnnObject, AnnFontInfo.bBold, false);
			this.DoAnnSetFontItalic(hAnnObject, AnnFontInfo.bItalic, false);
			this.DoAnnSetFontName(hAnnObject, AnnFontInfo.sName, false);
			this.DoAnnSetFontSize(hAnnObject, AnnFontInfo.fSize, false);
			this.DoAnnSetFontStrikeThrough(hAnnObject, AnnFontInfo.bStrikeThru, false);
			this.DoAnnSetFontUnderline(hAnnObject, AnnFontInfo.bUnderline, false);
		}

		/// <summary>
		/// Only the stored settings change; objects take them when SetAnnObjectFontInfo is applied,
		/// as the actUpdateAllObjectFonts action does.
		/// </summary>
		public void SetAnnFontInfoFromFont(Font aFont)
		{
			AnnFontInfo.bBold = aFont.Bold;
			AnnFontInfo.bItalic = aFont.Italic;
			AnnFontInfo.sName = aFont.Name;
			AnnFontInfo.fSize = aFont.Size;
			AnnFontInfo.bStrikeThru = aFont.Strikeout;
			AnnFontInfo.bUnderline = aFont.Underline;
		}

		/// <summary>
		/// Deletes through Delete; does nothing when no object has the tag.
		/// </summary>
		public void DestroyAnnObjectWithTag(int nObjectTag)
		{
			int hAnnObject = this.GetAnnotationFromTag(nObjectTag);
			if (hAnnObject != 0)
			{
				Delete(hAnnObject);
			}
		}

		public RasterImage GetImageFromFile(string sFullImagePath)
		{
			var io = new ImageIO();
			var img = io.Load(sFullImagePath);
			// The as cast gives null when the loaded object is not a RasterImage.
			return (img as RasterImage);
		}

		#endregion // Local wrapper functions
	}
}
