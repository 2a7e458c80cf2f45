using System;

namespace VelmeTro.Framework.MicControl
{
   /// <summary>Interface definition for stage XY position information.</summary>
   public abstract class Stage : IMcmComponent
   {
      /// <summary>Declaration of the stage position changed event handler type.</summary>
      /// <remarks>This type is used by the PositionChanged event of the Stage class. When position changed
      /// events arrive, the Stage class invokes an event handled by a delegate declared to be of this type.
      /// </remarks>
      public delegate void PositionChangedEventHandler(object sender, StagePositionChangedEventArgs e);

      /// <summary>
      /// This identifier is used by microscope extension DLL to load a Stage.
      /// Any other use is discouraged.
      /// </summary>
      public const string Identifier = "stage";

      #region Stage Interface

      /// <summary>Cleans up Discovery3 events and resources.</summary>
      public abstract void Destroy();

      /// <summary>Gets the position of the stage X axis.</summary>
      public abstract double PositionX { get; }

      /// <summary>Gets the position of the stage Y axis.</summary>
      public abstract double PositionY { get; }

      /// <summary>Gets the current X and Y position.</summary>
      /// <param name="positionX">This will be populated with the X position.</param>
      /// <param name="positionY">This will be populated with the Y position.</param>
      public virtual void GetPosition(ref double positionX, ref double positionY)
      {
         positionX = PositionX;
         positionY = PositionY;
      }

      /// <summary>Gets the stage X axis position.</summary>
      /// <returns>The stage X axis position.</returns>
      public abstract double ReadPositionX();

      /// <summary>Gets the stage Y axis position.</summary>
      /// <returns>The stage Y axis position.</returns>
      public abstract double ReadPositionY();

      /// <summary>Moves the stage XY position.</summary>
      /// <param name="positionX">The x destination position.</param>
      /// <param name="positionY">The y destination position.</param>
      public abstract void MoveTo(double positionX, double positionY);

      /// <summary>Moves the stage X axis position.</summary>
      /// <param name="positionX">The x destination position.</param>
      public abstract void MoveToX(double positionX);

      /// <summary>Moves the stage Y axis position.</summary>
      /// <param name="positionY">The y destination position.</param>
      public abstract void MoveToY(double positionY);

      /// <summary>Moves the stage by the difference specified.</summary>
      /// <param name="differenceX">The x offset difference.</param>
      /// <param name="differenceY">The y offset difference.</param>
      public abstract void MoveRelative(double differenceX, double differenceY);

      /// <summary>Gets the maximum position of the stage X axis.</summary>
      public abstract double MaxPositionX { get; }

      /// <summary>Gets the minimum position of the stage X axis.</summary>
      public abstract double MinPositionX { get; }

      /// <summary>Gets the maximum position of the stage Y axis.</summary>
      public abstract double MaxPositionY { get; }

      /// <summary>Gets the minimum position of the stage Y axis.</summary>
      public abstract double MinPositionY { get; }

      /// <summary>Gets whether async control will be used of not.</summary>
      public abstract bool SupportsAsync { get; }

      /// <summary>Gets the stage resolution.</summary>
      public abstract double Resolution { get; }

      /// <summary>Occurs when both X and Y stage positions change.</summary>
      public static event PositionChangedEventHandler PositionChanged;

      /// <summary>
      /// Event for signalling property changes.
      /// </summary>
      /// <param name="sender">The object (this) that triggers this event.</param>
      /// <param name="e">The EventArgs object for identifying the changed property.</param>
      protected void OnPositionChanged(object sender, StagePositionChangedEventArgs e)
      {
         if (PositionChanged != null)
            PositionChanged(sender, e);
      }

      /// <summary>Occurs when the X stage position changes.</summary>
      public static event EventHandler PositionXChanged;

      /// <summary>Occurs when the Y stage position changes.</summary>
      public static event EventHandler PositionYChanged;

      /// <summary>Occurs when the minimum and maximum values change.</summary>
      public event EventHandler MinMaxChanged
      {
         add
         {
            MyMinMaxChanged += value;
            // The count goes up before the hook runs, so MinMaxChangedSubscribedTo is already true
            // inside it.
            ++minMaxChangedSubscribedRefCount;
            MinMaxChangedAddEventHandler();
         }
         remove
         {
            MyMinMaxChanged -= value;
            // The count goes down on every remove, even for a handler that was never added, so it
            // can drop below the real number.
            minMaxChangedSubscribedRefCount--;
            MinMaxChangedRemoveEventHandler();
         }
      }

      /// <summary>Called from the MinMaxChangedEventHandler is added.</summary>
      /// <remarks>
      /// This is a good place to establish a subscription to stage events that will drive the
      /// MinMaxChanged event.
      /// </remarks>
      protected virtual void MinMaxChangedAddEventHandler()
      {
      }

      /// <summary>Called from the MinMaxChangedEventHandler is removed.</summary>
      /// <remarks>
      /// This is a good place to remove the subscription to stage events that drive the
      /// MinMaxChanged event.
      /// </remarks>
      protected virtual void MinMaxChangedRemoveEventHandler()
      {
      }

      /// <summary>
      /// Unlike the other events here, this one is per instance.
      /// </summary>
      private event EventHandler MyMinMaxChanged;

      /// <summary>Event for signalling property changes.</summary>
      /// <param name="sender">The object (this) that triggers this event.</param>
      /// <param name="e">The EventArgs object for identifying the changed property.</param>
      protected void OnPositionXChanged(object sender, EventArgs e)
      {
         if (PositionXChanged != null)
            PositionXChanged(sender, e);
      }

      /// <summary>Event for signalling property changes.</summary>
      /// <param name="sender">The object (this) that triggers this event.</param>
      /// <param name="e">The EventArgs object for identifying the changed property.</param>
      protected void OnPositionYChanged(object sender, EventArgs e)
      {
         if (PositionYChanged != null)
            PositionYChanged(sender, e);
      }

      /// <summary>Event for signalling property changes.</summary>
      /// <param name="sender">The object (this) that triggers this event.</param>
      /// <param name="e">The EventArgs object for identifying the changed property.</param>
      protected void OnMinMaxChanged(object sender, EventArgs e)
      {
         if (MyMinMaxChanged != null)
            MyMinMaxChanged(sender, e);
      }

      /// <summary>Property to reference count the subscription to the MinMaxChanged event.</summary>
      /// <remarks>
      /// This is used to tell if the subscription to whatever drives the MinMaxChange event should be maintained or terminated.
      /// </remarks>
      protected bool MinMaxChangedSubscribedTo
      {
         // True while at least one MinMaxChanged handler is counted.
         get { return (minMaxChangedSubscribedRefCount > 0); }
      }
      private int minMaxChangedSubscribedRefCount = 0;

      #region Obsolete

      /// <summary>Gets the FieldWidth.</summary>
      [Obsolete("Use Stand.CurrentFieldWidth instead.")]
      public virtual double CurrentFieldWidth
      {
         // Returns -1 to mean no field width is available here.
         get { return -1.0; }
      }

      /// <summary>Gets the FieldHeight.</summary>
      [Obsolete("Use Stand.CurrentFieldHeight instead.")]
      public virtual double CurrentFieldHeight
      {
         get { return -1.0; }
      }

      #endregion

      #endregion
   }
}
