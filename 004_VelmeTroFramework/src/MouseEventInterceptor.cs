using System;
using System.Drawing;
using System.Windows.Forms;
using AxLTRASTERVIEWLib;

namespace VelmeTro.Framework
{   
   /// <summary>
   /// Monitors mouse events for an ActiveX control.
   /// </summary>
   /// <remarks>
   /// This class is a workaround for mouse events occurring in ActiveX controls not firing .NET control
   /// events.
   /// </remarks>
   internal class MouseEventInterceptor
   {
      private _InterceptorControl _interceptorWindow = new _InterceptorControl();
      private bool _targetEventsConnected;
      private AxLEADRasterView _target;
      
      /// <summary>
      /// Creates a new <see cref="MouseEventInterceptor"/> to monitor mouse events on a specified ActiveX control.
      /// </summary>
      /// <param name="target">The ActiveX control to be monitored.</param>
      /// <remarks>
      /// <seealso cref="MouseEventInterceptor"/> does not prevent the ActiveX control receiving mouse events unless this class
      /// is explicitly enabled. 
      /// </remarks>
      public MouseEventInterceptor(AxLEADRasterView target)
      {
         if(target == null)
         {
            throw new ArgumentNullException("target");
         }

         if(target.Parent == null)
         {
            throw new ArgumentException("Target must have a parent.","target");
         }

         _target = target;

         //Connect events on interceptor window.
         _interceptorWindow.MouseDown += new MouseEventHandler(_interceptorWindow_MouseDown);
         _interceptorWindow.MouseMove += new MouseEventHandler(_interceptorWindow_MouseMove);
         _interceptorWindow.MouseUp += new MouseEventHandler(_interceptorWindow_MouseUp);
         _interceptorWindow.Paint += new PaintEventHandler(_interceptorWindow_Paint);
      }

      /// <summary>
      /// Gets or sets a value indicating whether the <see cref="MouseEventInterceptor"/> is monitoring for mouse events.
      /// </summary>
      public bool Enabled
      {
         get
         {
            // Enabled is derived from whether the interceptor is currently in the parent's
            // controls rather than from a stored flag.
            return _target.Parent.Controls.Contains(_interceptorWindow);
         }
         set
         {
            if(value != this.Enabled)
            {
               if(value)
               {
                  // Bounds are set before the control is added so it never briefly covers the
                  // wrong area. BringToFront puts it above the target so it receives the mouse
                  // input.
                  UpdateInterceptorBounds();
                  _target.Parent.Controls.Add(_interceptorWindow);
                  _interceptorWindow.BringToFront();
               }
               else
               {            
                  _target.Parent.Controls.Remove(_interceptorWindow);                  
               }

               ConnectTargetEvents(value);
            }
         }
      }  

      /// <summary>
      /// Gets or sets the cursor that represents the image when the pointer is over it.
      /// </summary>
      public Cursor MouseCursor
      {
         get
         {
            return _interceptorWindow.Cursor;
         }
         set
         {
            _interceptorWindow.Cursor = value;
         }
      }
      
      /// <summary>
      /// Enables handlers to be attached for the OnMouseDown event
      /// </summary>   
      public event MouseEventHandler MouseDown;

      /// <summary>
      /// Enables handlers to be attached for the OnMouseMove event
      /// </summary>
      public event MouseEventHandler MouseMove;

      /// <summary>
      /// Raises the MouseDown event.
      /// </summary>
      /// <param name="e">The event arguments.</param>
      protected void OnMouseDown(MouseEventArgs e)
      {
         if(this.MouseDown != null)
         {
            this.MouseDown(this,e);
         }
      }

      /// <summary>
      /// Raises the MouseMove event.
      /// </summary>
      /// <param name="e">The event arguments.</param>
      protected void OnMouseMove(MouseEventArgs e)
      {
         if(this.MouseMove != null)
         {
            this.MouseMove(this,e);
         }
      }

      void _interceptorWindow_MouseDown(object sender, MouseEventArgs e)
      {
         // Focus is given to the target first so it behaves as if it had been clicked directly.
         // Our own handlers then run before the target's event is raised.
         _target.Focus();

         this.OnMouseDown(e);

         _target.RaiseOnMouseDownEvent(new AxLTRASTERVIEWLib._LEADRasterViewEvents_MouseDownEvent(e,Control.ModifierKeys));
      }

      void _interceptorWindow_MouseMove(object sender, MouseEventArgs e)
      {
         this.OnMouseMove(e);
         // Bounds are refreshed on every move because scrollbars on the target can appear or
         // disappear while the cursor is over it.
         UpdateInterceptorBounds();       
      }

      void _interceptorWindow_MouseUp(object sender, MouseEventArgs e)
      {
         _target.RaiseOnMouseUpEvent(new AxLTRASTERVIEWLib._LEADRasterViewEvents_MouseUpEvent(e, Control.ModifierKeys));
      }



      void _interceptorWindow_Paint(object sender, PaintEventArgs e)
      {
         // The interceptor is opaque and paints nothing of its own, so it asks the target to
         // redraw the image beneath it.
         _target.ForceRepaint();
      }

      private void UpdateInterceptorBounds()
      {
         // Example: a 400x300 target with a visible 17 px vertical scrollbar gives a 383x300
         // interceptor, which leaves the scrollbar reachable.
         Rectangle showingBounds = _target.Bounds;

         //Strip off space of any visible scrollbars.
         if(_target.VScrollInfo.Visible)
         {
            showingBounds.Width -= (int)_target.VScrollInfo.Width;
         }
         if(_target.HScrollInfo.Visible)
         {
            showingBounds.Height -= (int)_target.HScrollInfo.Width;
         }

         //Update bounds
         if(showingBounds != _interceptorWindow.Bounds)
         {
            _interceptorWindow.Bounds= showingBounds;
         }
      }

      private void ConnectTargetEvents(bool connect)
      {
         // The connected flag prevents subscribing the same handler twice or unsubscribing a
         // handler that was never added.
         if(connect && !_targetEventsConnected)
         {
            _target.MouseMoveEvent += new _LEADRasterViewEvents_MouseMoveEventHandler(_target_MouseMoveEvent);
         }
         else if(!connect && _targetEventsConnected)
         {
            _target.MouseMoveEvent -= new _LEADRasterViewEvents_MouseMoveEventHandler(_target_MouseMoveEvent);
         }

         _targetEventsConnected = connect;
      }

      void _target_MouseMoveEvent(object sender, _LEADRasterViewEvents_MouseMoveEvent e)
      {
         UpdateInterceptorBounds();
      }

      /// <summary>
      /// Monitors mouse events for a Control.
      /// </summary>
      private class _InterceptorControl : Control
      {
         public _InterceptorControl()
         {
            // Opaque together with AllPaintingInWmPaint skips background erasing, so the control
            // does not draw over the image.
            this.SetStyle(ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint,true);
         }
      }
   }
}
