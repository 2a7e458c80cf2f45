using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;

namespace VelmeTro.Framework.DisplayEngine
{
    /// <summary>
    /// Defines the list of display parameters that are passed to <see cref="DisplayEngine.Initialise"/>.
    /// </summary>
    public struct DisplayParameters
    {
        /// <summary>
        /// This defaults to false, so unless it is set the device is created with FpuPreserve.
        /// </summary>
        private bool allowFpuDegradation;

        /// <summary>
        /// Allow the DirectX graphics device to use reduced precision when required.
        /// </summary>
        /// <remarks>
        /// This mode enables the renderer to use lower precision FPU mode if the device
        /// does not support full FPU precision. In correctly operating system this
        /// should not be required and should be left disabled. When rendering with
        /// a Matrox Graphics device this should be enabled. Matrox graphics cards
        /// generally support single precision FPU only, as opposed to ATI and NVIDIA
        /// graphics cards that support full precision in their newest operating driver.
        /// </remarks>
        public bool AllowFpuDegradation
        {
            get { return allowFpuDegradation; }
            set { allowFpuDegradation = value; }
        }
    }

    /// <summary>
    /// Defines the event arguments for an exception raised from the DisplayEngine.
    /// </summary>
    public class DisplayEngineErrorEventArgs : EventArgs
    {
        private string theMethodName;
        private object theErrorSource;
        private DisplayEngineException theError;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayEngineErrorEventArgs"/> class.
        /// </summary>
        /// <param name="error">
        /// The exception thrown.
        /// </param>
        /// <param name="errorSource">
        /// The object that caused the error.
        /// </param>
        /// <param name="methodName">
        /// The name of the method where the error occured.
        /// </param>
        public DisplayEngineErrorEventArgs(DisplayEngineException error, Object errorSource, string methodName)
        {
            theError = error;
            theMethodName = methodName;
            theErrorSource = errorSource;
        }

        /// <summary>
        /// Gets the name of the method that reported the error.
        /// </summary>
        /// <value>The name of the method where the error occured.</value>
        public string MethodName
        {
            get { return theMethodName; }
        }

        /// <summary>
        /// Gets the object that caused the error.
        /// </summary>
        /// <value>The object that reported the error.</value>
        public Object ErrorSource
        {
            get { return theErrorSource; }
        }

        /// <summary>
        /// Gets the exception that caused the display engine error.
        /// </summary>
        /// <value>The exception thrown.</value>
        public DisplayEngineException Error
        {
            get { return theError; }
        }
    }

    /// <summary>
    /// Defines the event arguments for an event raised when 
    /// the display engine has initialised the graphics device.
    /// </summary>
    public class GraphicsDeviceEventArgs : EventArgs
    {
        private Device theDevice;

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicsDeviceEventArgs"/> class.
        /// </summary>
        /// <param name="device">
        /// The DirectX Graphics device instance that has been initialised by the DisplayEngine.
        /// </param>
        public GraphicsDeviceEventArgs(Device device)
        {
            theDevice = device;
        }

        /// <summary>
        /// The DirectX Graphics device instance that has been initialised by the DisplayEngine.
        /// </summary>
        public Device Device
        {
            get { return theDevice; }
        }
    }

    /// <summary>
    /// Provides the main rendering engine.
    /// </summary>
    public class DisplayEngine : IDisposable, IDisplayEngine, IServiceProvider
    {
        // Maximum time for start resize
        // s <= StartResizeTimeout (1000ms).
        private const int StartResizeTimeout = 1000;
        /// <summary>
        /// This is the polling step used by StartResize. With the 1000 ms limit the loop runs 101
        /// times.
        /// </summary>
        private const int StartResizeSleep = 10;
        /// <summary>
        /// Specifies the possible states that are returned by <see cref="RenderStatus"/>.
        /// </summary>
        public enum RenderingDeviceStatus
        {
            /// <summary>The device is OK and ready to render.</summary>
            Ok = 0,
            /// <summary>There is no rendering device and rendering cannot be performed. This may be due to an unrecoverable error or because the device has not been initialised yet.</summary>
            NoDevice = 1,
            /// <summary>There is a device but rendering cannot currently take place. You should not attempt to attempt to render if this is the case.</summary>
            CannotReset = 2
        }

        /// <summary>occurs when an unhandled exception takes place in the rendering engine.</summary>
        private DisplayEngineErrorEventHandler d;
        /// <summary>
        /// called before the rendering engine begins rendering the display list.  set the Cancel property of the 
        /// <see cref="System.ComponentModel.CancelEventArgs"/> parameter to true to stop the rendering being processed.
        /// </summary>
        private CancelEventHandler f;

        /// <summary>Occurs after the rendering process has rendered the display list and made it visible on the display.</summary>
        /// <remarks>
        /// This event occurs at the end of the <see cref="RenderDisplayList"/> and <see cref="RenderScene"/> method calls.  
        /// Use the event to display any GUI in the client window.
        /// </remarks>
        public EventHandler RenderSceneComplete;

        /// <summary>Occurs just after the DirectX graphics device has been reset.</summary>
        /// <remarks>
        /// This event occurs when the graphics device receives a device reset event, normally issued 
        /// by Windows when the display adaptor changes modes (e.g by changing screen resolution, changing colour depth etc).  
        /// When this event occurs, the display engine resets all display items and grabs and new reference for the 
        /// DirectX graphics device.  Use this event to update your references to the graphics device.
        /// </remarks>
        public GraphicsDeviceEventHandler GraphicsDeviceReset;

        /// <summary>Occurs when the DirectX graphics device has been lost.</summary>
        /// <remarks>
        /// This event occurs when the graphics device receives a device lost event, normally issued 
        /// by Windows when the display adaptor changes modes (e.g by changing screen resolution, changing colour depth etc).
        /// When this event occurs you can no long use the existing reference to the graphics device, nor resource 
        /// acquired from the graphics device (e.g textures, surfaces etc).  When the graphics device is reset (via <see cref="GraphicsDeviceReset"/>)
        /// you can grab a new reference to the graphics device and allocated any resources you need.
        /// </remarks>
        public EventHandler GraphicsDeviceLost;

        /// <summary>
        /// tracks to see if the rendering engine is actually rendering to the client display.
        /// </summary>
        /// <remarks>
        /// subsequent attempts to render to the display will exit immediately if the rendering flag is enabled.
        /// </remarks>
        private bool rendering;
        /// <summary>
        /// specifies whether or not the rendering generates break points in the debugger.
        /// </summary>
        /// <value>
        /// a value of <b>true</b> means that exceptions caused during rendering will cause a breakpoint to occur in the debugger
        /// if it is attached; a value of <b>false</b> means that execption caused by rendering will not generate a breakpoint.
        /// </value>
        /// <remarks>
        /// when set to <c>true</c> (the default) every error will cause a breakpoint exception to occur in the host debugger.  set this value to 
        /// <b>false</b> for release code.
        /// </remarks>
        private bool breakOnError;
        /// <summary>
        /// specifies whether or not verbose exception reporting is performed.
        /// </summary>
        /// <remarks>
        /// when set to <b>true</b> the the stack trace is included in the error reporting.
        /// when set to <b>false</b> the stack trace is not included in the error reporting.
        /// </remarks>
        private bool verboseErrorTracing;
        /// <summary>
        /// http://en.wikipedia.org/wiki/Watchdog_timer
        /// attempts to reset the rendering device periodically (sound familiar windows users).
        /// </summary>
        /// <remarks>
        /// <p/>
        /// after setting the <see cref="resetRequired"/> member variable to true, the <b>watchdog</b> timer
        /// will continually try to reset the rendering device via the <see cref="ResetDevice"/> method.
        /// </remarks>
        private System.Windows.Forms.Timer theWatchdogTimer;
        /// <summary>tracks whether the rendering device requires a reset (e.g due to device lost).</summary>
        private bool resetRequired;
        /// <summary>the direct3d device used for rendering the display.</summary>
        private Device theGraphicsDevice;
        /// <summary>where the device is rendered to.</summary>
        private Control theDisplayWindow;
        /// <summary>the list of items currently being rendered.</summary>
        private DisplayItemCollection theDisplayList;
        /// <summary>the registered service providers, keyed by service type name.</summary>
        private Hashtable serviceProviders = new Hashtable();
        /// <summary>
        /// remembers the maximum back buffer width for the display adaptor.
        /// </summary>
        /// <remarks>this value is initialised with the maximum possible value for the display adaptor.</remarks>
        private int maxBackbufferWidth = Int32.MaxValue;
        /// <summary>
        /// remembers the maximum back buffer height for the display adaptor.
        /// </summary>
        /// <remarks>this value is initialised with the maximum possible value for the display adaptor.</remarks>
        private int maxBackbufferHeight = Int32.MaxValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayEngine"/> class.
        /// The display is not initialised.
        /// </summary>
        public DisplayEngine()
        {
            // The display list exists from construction, so items can be added before Initialise
            // is called.
            theDisplayList = new DisplayItemCollection(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayEngine"/> class, supplying the initial
        /// window and parameters for the display engine.
        /// </summary>
        /// <param name="displayWindow">A <see cref="Control"/> to render the display engine into.</param>
        /// <param name="displayParams">Parameters that define the engine's settings.</param>
        public DisplayEngine(Control displayWindow, DisplayParameters displayParams)
            : this()
        {
            // Initialise runs inside the constructor, so a device creation failure surfaces as a
            // DisplayEngineException from new.
            Initialise(displayParams, displayWindow);
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="DisplayEngine"/> class.
        /// </summary>
        ~DisplayEngine()
        {
            // The finalizer passes false, and Dispose(bool) does nothing for false. The device and
            // display list are released only through Dispose or Shutdown.
            Dispose(false);
        }

        /// <summary>Intialises the display and prepares for rendering.</summary>
        /// <param name="displayParams">
        /// The parameters that dictate the type of rendering that occurs, display modes, etc.
        /// </param>
        /// <exception cref="DisplayEngineException"/>
        /// <param name="displayWindow">A reference to a control that will host the 3D display.</param>
        /// <remarks>This method must be called before calling <see cref="RenderScene"/> or <see cref="RenderDisplayList"/>.</remarks>
        public virtual void Initialise(DisplayParameters displayParams, Control displayWindow)
        {
            if (displayWindow == null)
            {
                throw new ArgumentNullException("displayWindow");
            }

            // skip if already initialised
            if (IsInitialised && (Object)displayWindow == (Object)theDisplayWindow)
            {
                // Calling again with the same window while a device exists does nothing. A
                // different window, or an engine without a device, tears down the old device and
                // builds a new one.
                return;
            }

            // stop/dispose
            Shutdown();

            // initialise a new render device
            theDisplayWindow = displayWindow;
            // The window must be stored before the device is created, because CreateD3DDevice
            // binds the device to it and may resize it to fit the back buffer limits.
            OnInitialise(displayParams, theDisplayWindow);
            CreateD3DDevice(displayParams);
            // Calling the reset handler directly lets display items build resources for the first
            // device, raises GraphicsDeviceReset and clears resetRequired, all before the
            // completion hook runs.
            DeviceResetHandler(theGraphicsDevice, null);
            OnInitialiseComplete(displayParams, theDisplayWindow);
        }

        /// <summary>Removes the direct3d device and stops the display engine from rendering.</summary>
        public virtual void Shutdown()
        {
            // OnShutdown runs while the device still exists, so overrides can release device
            // resources there. OnShutdownComplete runs after the device and the window reference
            // are gone.
            OnShutdown();
            DestroyD3DDevice();
            theDisplayWindow = null;
            OnShutdownComplete();
        }

        /// <summary>Indicates whether the display engine has been initialised.</summary>
        /// <value>
        /// a value <b>true</b> indicates that the display engine has been initialised, a value 
        /// <b>false</b> indicates it has not.
        /// </value>
        /// <remarks>
        /// This property is initialised after calling <see cref="Initialise"/> or begining to render 
        /// via <see cref="RenderScene"/> or <see cref="RenderDisplayList"/>.
        /// </remarks>
        public virtual bool IsInitialised
        {
            // Both the device and the window must be set. Shutdown clears both, so after it this
            // is false until Initialise succeeds again.
            get { return theGraphicsDevice != null && theDisplayWindow != null; }
        }

        /// <summary>Method called when the display engine finishes the initialising process.</summary>
        /// <param name="displayParams">The parameters that dictate the type of rendering that occurs, display modes, etc.</param>
        /// <param name="displayWindow">A reference to the control to host the 3D display.</param>
        /// <remarks>
        /// If your derived class requires additional processing to take place when the display 
        /// engine initialises, you should override this method and call it from within your overridden method.
        /// </remarks>
        protected virtual void OnInitialise(DisplayParameters displayParams, Control displayWindow)
        { }

        /// <summary>Method called when tthe display engine has completed its initialisation process.</summary>
        /// <param name="displayParams">The parameters that dictate the type of rendering that occurs, display modes, etc.</param>
        /// <param name="displayWindow">A reference to the control to host the 3D display.</param>
        /// <remarks>
        /// If your derived class requires additional processing to take place when the display 
        /// has been initialised initialises, you should override this method and call it from within your overridden method.
        /// </remarks>
        protected virtual void OnInitialiseComplete(DisplayParameters displayParams, Control displayWindow)
        { }

        /// <summary>
        /// sets up the direct3d device.
        /// should only be called when the display engine is shutdown.
        /// </summary>
        /// <param name="displayParams">parameters for the device.</param>
        /// <exception cref="DisplayEngineException">thrown if a direct3d exception occurs when setting up the device.</exception>
        /// <remarks>
        /// <p/>follows the direct3d recommendations for object creation:
        /// <p/>
        /// see UsingDirect3D.pdf page 20: Initialize Direct3D.
        /// </remarks>
        protected void CreateD3DDevice(DisplayParameters displayParams)
        {
            try
            {
                // Check the max texture size
                Caps deviceCaps;
                // Adapter 0 and the hardware device type match the device created below. The
                // maximum texture size is used as the limit for the back buffer.
                deviceCaps = Manager.GetDeviceCaps(0, DeviceType.Hardware);
                // Save the max texture sizes
                this.maxBackbufferWidth = deviceCaps.MaxTextureWidth;
                // The limits are stored first because AdjustDisplaySize, called next, shrinks the
                // window to fit them before the back buffer is sized from the client area.
                this.maxBackbufferHeight = deviceCaps.MaxTextureHeight;
                // Make sure the primary window can fit inside the texture constraints
                AdjustDisplaySize();
                // set the present parameters - the way the 3d rendering device behaves
                PresentParameters presentParams = new PresentParameters();
                // render in windowed mode
                presentParams.Windowed = true;
                // discard the backbuffer after rendering a scene
                presentParams.SwapEffect = SwapEffect.Discard;
                // A lockable back buffer lets rendered pixels be locked for reading or writing.
                // Discard swapping means the back buffer holds nothing useful after Present.
                presentParams.PresentFlag = PresentFlag.LockableBackBuffer | PresentFlag.Video;
                // turn off vsync
                presentParams.PresentationInterval = PresentInterval.Immediate;

                // MultiThreaded makes the device serialise its own calls, since the engine can be
                // reached from threads other than the window's.
                CreateFlags d3dCreationFlags = CreateFlags.SoftwareVertexProcessing | CreateFlags.MultiThreaded;
                if (!displayParams.AllowFpuDegradation)
                {
                    // FpuPreserve stops Direct3D from switching the FPU to single precision, so
                    // managed double arithmetic keeps full precision while the device exists.
                    d3dCreationFlags =  d3dCreationFlags | CreateFlags.FpuPreserve;
                }
                // Create the DirectX Graphics device editing the present params passed in
                theGraphicsDevice = new Device(0, DeviceType.Hardware, theDisplayWindow,
                                                d3dCreationFlags,
                                                presentParams);
                // Set the possible callbacks for non use
                Device.IsUsingEventHandlers = false;


                // Start the watchdog timer
                StartWatchdogTimer();
            }
            catch (DirectXException ex)
            {
                // wrap the direct3d exception in the display engine's exception class.
                throw new DisplayEngineException("Error initialising the DirectX Graphics device.", ex);
            }
        }

        /// <summary>
        /// destroy the direct3d device for the display engine.
        /// should only be called after a successful call to <see cref="CreateD3DDevice"/> or a successful reset of the device.
        /// </summary>
        protected void DestroyD3DDevice()
        {
            // The watchdog stops before the device is released so no tick tries to reset a
            // disposed device. With no device this still only stops the timer.
            StopWatchdogTimer();

            if (theGraphicsDevice != null)
            {
                theGraphicsDevice.Dispose();
                // Clearing the field makes IsInitialised false and makes RenderStatus report
                // NoDevice.
                theGraphicsDevice = null;
            }
        }

        /// <summary>
        /// Method called when the display engine is <see cref="Shutdown"/>.
        /// </summary>
        /// <remarks>
        /// Override this method if your derived class needs additional
        /// processing to take place when the display engine shuts down.
        /// </remarks>
        protected virtual void OnShutdown()
        {
        }

        /// <summary>Method called when the shutdown sequence of the display engine has finished and the device has been destroyed.</summary>
        /// <remarks>
        /// Override this method if your derived class requires additional processing
        /// to take place when the display engine has completed its shutdown process.
        /// </remarks>
        protected virtual void OnShutdownComplete()
        {
        }

        /// <summary>Checks whether the display engine is initialised.</summary>
        /// <exception cref="DisplayEngineNotInitialisedException">If the DisplayEngine is not initialised.</exception>
        private void CheckInitialised()
        {
            if (!IsInitialised)
            {
                throw new DisplayEngineNotInitialisedException();
            }
        }

        /// <summary>Provides a list of all objects being rendered to the display.</summary>
        /// <value>The display list.</value>
        public IDisplayItemCollection DisplayList
        {
            get { return theDisplayList; }
        }

        /// <summary>
        /// Gets a reference to the direct3d graphics device (<see cref="Device"/>) used by this instance of the display engine.
        /// </summary>
        /// <value>Reference to the <see cref="Device"/> used to render.</value>
        /// <remarks>
        /// The direct3d <see cref="Device"/> can be used to render 2D and 3D graphics to the display 
        /// outside of the normal graphics rendering provided by the display engine.
        /// </remarks>
        public Device GraphicsDevice
        {
            get { return theGraphicsDevice; }
        }

        /// <summary>
        /// Gets a reference to the .NET <see cref="Control"/> that is hosting the direct3d display;
        /// the display window.
        /// </summary>
        /// <value>Reference to the <see cref="Control"/> that displays the graphics.</value>
        public Control DisplayWindow
        {
            get { return theDisplayWindow; }
        }

        /// <summary>
        /// Provides access to the object implementing a particular service model, 
        /// exposed by the display engine.
        /// </summary>
        /// <param name="serviceProvider">The object that implements the requested service.</param>
        /// <param name="serviceType">
        /// The System.Type of the requested service for which an object should be returned.
        /// </param>
        /// <returns>Returns the old service provider object.</returns>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="ArgumentException"/>
        /// <remarks>
        /// You can use this method to set a custom service object provided to display items 
        /// that support services via their <see cref="IDisplayItemSite"/> implementation/>.
        /// If the service provided to the display item is null (i.e. no service) the 
        /// individual items will try and resolve the service with their own service 
        /// provider (if the have one).
        /// </remarks>
        public Object SetServiceProvider(Object serviceProvider, Type serviceType)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }

            Object oldValue = null;
            // A null provider is accepted and stored, which clears the service. Any other object
            // must be an instance of the service type.
            if ((serviceProvider == null) || serviceType.IsInstanceOfType(serviceProvider))
            {
                lock (serviceProviders)
                {
                    // Services are keyed by the short type name, so two service types with the
                    // same name in different namespaces overwrite each other.
                    oldValue = serviceProviders.Contains(serviceType.Name) ? serviceProviders[serviceType.Name] : null;
                    serviceProviders[serviceType.Name] = serviceProvider;
                }
            }
            else
            {
                String message = String.Format("Object [Type: {0}] does not support the specified service [{1}]",
                                               serviceProvider.GetType().Name, serviceType.Name);
                throw new ArgumentException(message, "serviceProvider");
            }
            return oldValue;
        }

        /// <summary>
        /// Provides access to the object implementing a particular service model, exposed by this display engine.
        /// </summary>
        /// <param name="serviceType">
        /// Retrieves the requested service or service provider, returns null if the service does not exist in the service provider.
        /// </param>
        /// <returns>The resolved service provider.</returns>
        /// <remarks>
        /// Services can be retrieved from the <see cref="IDisplayEngine"/> for any registered services.
        /// </remarks>
        public virtual object GetService(Type serviceType)
        {
            lock (serviceProviders)
            {
                // IsInstanceOfType returns false for null, so a missing or cleared entry returns
                // null. serviceType must not be null, unlike in SetServiceProvider, which checks
                // it.
                if (serviceType.IsInstanceOfType(serviceProviders[serviceType.Name]))
                {
                    return serviceProviders[serviceType.Name];
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the coordinate transforms used by this display engine instance and its display items.
        /// </summary>
        /// <value>The coordinate transforms.</value>
        /// <remarks>
        /// <para>
        /// The transforms provide a consistent mechanism for transforming between co-ordinate spaces.
        /// This is especially useful when manipulating points that are located within a
        /// display engine item that has mapped its coordinate system to the rendering device's display area.
        /// </para>
        /// </remarks>
        public CoordinateTransforms CoordinateTransforms
        {
            get
            {
                ICoordinateInfoProvider coordInfo = GetCoordinateInfo();

                // This returns null when no ICoordinateInfoProvider is registered. Callers must
                // allow for that.
                return ((coordInfo != null) ? coordInfo.CoordinateTransforms : null);
            }
        }

        /// <summary>
        /// Gets the <see cref="ICoordinateInfoProvider"/> service previously registered with
        /// this display engine.
        /// </summary>
        /// <returns>
        /// Coordinate information provider if it exists; <b>null</b> otherwise.
        /// </returns>
        private ICoordinateInfoProvider GetCoordinateInfo()
        {
            return this.GetService(typeof(ICoordinateInfoProvider)) as ICoordinateInfoProvider;
        }

        /// <summary>
        /// Occurs when an unhandled exception takes place in the display engine.
        /// </summary>
        public event DisplayEngineErrorEventHandler Error
        {
            // The synchronized accessors lock the instance, the same lock RenderScene and
            // StartResize take, so handler changes wait for those short critical sections.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { d += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { d -= value; }
        }

        /// <summary>
        /// Called before the rendering engine begins rendering the display list.  set 
        /// the Cancel property if the <see cref="System.ComponentModel.CancelEventArgs"/>
        /// parameter to stop the rendering being processed.
        /// </summary>
        /// <remarks>
        /// This event occurrs at the start of the <see cref="RenderDisplayList"/> and <see cref="RenderScene"/>
        /// methods.  Use this event to perform any pre-render initialisation before your GUI and uses your 
        /// display items to perform additional scene rendering.
        /// </remarks>
        public event CancelEventHandler BeginRenderScene
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { f += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { f -= value; }
        }

        /// <summary>Releases all managed and unmanaged resources used by the object.</summary>
        public void Dispose()
        {
            // do not make this method virtual.
            // A derived class should not be able to override this method.
            Dispose(true);

            // Take yourself off the Finalization queue 
            // to prevent finalization code for this 
            // object from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases all resources used by this instance.
        /// </summary>
        /// <param name="disposing">
        /// <b>true</b> to release both managed and unmanaged resources; 
        /// <b>false</b> to release only unmanaged resources.
        /// </param>
        /// <remarks>
        /// <para>
        /// If you're sub-classing from this class you should override this method to include
        /// your own managed resource cleanup.
        /// </para>
        /// <para>
        /// If your class uses unmanaged resources you should override <see cref="IDisplayItem.DeviceLost"/>
        /// to release all unmanaged resources (such as DirectX graphics resources).
        /// </para>
        /// </remarks>
        protected virtual void Dispose(bool disposing)
        {
            // The list is cleared before the device goes away, so items are removed while the
            // device they were built on still exists.
            if (disposing)
            {
                // clear the display list
                theDisplayList.Clear();

                // shutdown the engine
                Shutdown();
            }
        }

        /// <summary>Causes the display engine to render the display list if it is not already rendering the display list.</summary>
        /// <remarks>
        /// this is an immediate operation.  It will invoke the <see cref="RenderScene"/> method directly on the calling thread.
        /// it is advisable that you do not perform computationally intensive operations in the event handlers invoked from render and invalidate.
        /// </remarks>
        public void Invalidate()
        {
            // This renders synchronously on the calling thread. It returns at once if a render is
            // already in progress or a reset is pending.
            RenderScene();
        }

        /// <summary>
        /// Performs a <see cref="Invalidate"/> call when an item is invalidated from within the display list.
        /// </summary>
        /// <param name="item">An item in the display list.</param>
        protected virtual void InvalidateDisplayItem(IDisplayItem item)
        {
            // Any item invalidation redraws the whole display list, not only that item.
            Invalidate();
        }

        /// <summary>
        /// Called before the <see cref="RenderDisplayList"/> method renders the display list.  This method causes the <see cref="BeginRenderScene"/> 
        /// event to occur.  override this method to add pre-rendering support to your derived class.
        /// </summary>
        /// <param name="e">a <see cref="System.ComponentModel.CancelEventArgs"/> arguement that encapsulates the data for the rendering engine.</param>
        /// <remarks>
        /// the <see cref="BeginRenderScene"/> event gives an opportunity for listeners to perform pre-render operations before the display list is rendered.
        /// the pre-render operations may include updating colours, materials, vertice or perfoming XFORM type operations on the scene.
        /// </remarks>
        protected virtual void OnBeginRenderScene(CancelEventArgs e)
        {
            if (f != null)
            {
                f(this, e);
            }
        }

        /// <summary>
        /// Called after the <see cref="RenderDisplayList"/> method has rendered the display list to the display.  
        /// This method causes the <see cref="RenderSceneComplete"/> event to occur.
        /// </summary>
        /// <remarks>
        /// The <see cref="RenderSceneComplete"/> event gives an opportunity for listeners to perform additional rendering
        /// tasks or operations for display items that either support custom rendering or do not fit within the lifetime of the normal
        /// display list begin-render, render and end render event cycle.
        /// </remarks>
        protected virtual void OnRenderSceneComplete()
        {
            if (RenderSceneComplete != null)
            {
                RenderSceneComplete(this, new EventArgs());
            }
        }

        /// <summary>
        /// Renders the scene to the graphics device.
        /// </summary>
        /// <remarks>
        /// A call to this method causes the entire display list to be
        /// rendered to the display device.
        /// </remarks>
        protected void RenderDisplayList()
        {
            // Only the render target is cleared, to the window's background color. No depth or
            // stencil buffer is requested at creation.
            try
            {
                // prepare the device for rendering
                theGraphicsDevice.Clear(ClearFlags.Target, DisplayWindow.BackColor, 1.0f, 0);

                // The list lock is held across all three passes so items cannot be added or
                // removed mid-frame. Reset and DeviceLost take the same lock, so they never
                // interleave with a frame.
                lock (theDisplayList.SyncRoot)
                {
                    // start rendering the items
                    RenderEventArgs e = new RenderEventArgs(theGraphicsDevice, GetCoordinateInfo());
                    // Every item gets BeginRender before any item renders. A failure is reported
                    // and the pass continues with the next item.
                    foreach (IDisplayItem item in theDisplayList)
                    {
                        try
                        {
                            item.BeginRender(e);
                        }
                        catch (Exception error)
                        {
                            ReportError(item, error, "BeginRender");
                        }
                    }

                    // display list
                    foreach (IDisplayItem item in theDisplayList)
                    {
                        try
                        {
                            // Each item renders inside its own BeginScene and EndScene pair.
                            theGraphicsDevice.BeginScene();
                            try
                            {
                                item.Render(e);
                            }
                            finally
                            {
                                theGraphicsDevice.EndScene();
                            }
                        }
                        catch (Exception error)
                        {
                            ReportError(item, error, "Render");
                        }
                    }

                    // EndRender runs for every item, including those whose Render failed.
                    foreach (IDisplayItem item in theDisplayList)
                    {
                        try
                        {
                            item.EndRender(e);
                        }
                        catch (Exception error)
                        {
                            ReportError(item, error, "EndRender");
                        }
                    }
                }

                // render the rest of the display
                theGraphicsDevice.Present();
            }
            catch (DeviceLostException)
            {
                // we have lost the device; cannot reset while in lost mode so attempt a reset
                resetRequired = true;
            }
            catch (DeviceNotResetException)
            {
                // we have lost the device but could not reset it; we'll try again later in the Watchdog timer
                resetRequired = true;
            }
            catch (DirectXException error)
            {
                // some other unknown error has occurred during the rendering process
                resetRequired = true;
                // Any DirectX failure, including a lost device, sets resetRequired. Further
                // RenderScene calls return at once until a reset succeeds. Only the generic
                // DirectX error is reported; lost-device cases are left silently to the watchdog.
                ReportError(null, error, "RenderDisplayList");
            }
        }

        /// <summary>Gets the status of the rendering device used by the display engine.</summary>
        /// <value><see cref="RenderingDeviceStatus"/> (read-only) the current state of the rendering device.</value>
        /// <remarks>Use this property to determine whether or not it is safe to call <see cref="RenderScene"/>.</remarks>
        public RenderingDeviceStatus RenderStatus
        {
            get
            {
                // set up default return value
                RenderingDeviceStatus theStatus = RenderingDeviceStatus.Ok;

                // always fail if the device does not exist
                if (theGraphicsDevice == null)
                {
                    // With no device, no reset is attempted.
                    theStatus = RenderingDeviceStatus.NoDevice;
                }
                else
                    // check reset flag
                    if (resetRequired)
                    {
                        // The reset path touches the window, so it runs only on the window's
                        // thread. Elsewhere this reports CannotReset and the watchdog timer, which
                        // ticks on the window's thread, retries.
                        if (!theDisplayWindow.InvokeRequired) // this request does not work in thread context
                        {
                            // attempt to reset, if this fails the device cannot currently be reset
                            theStatus = ResetDevice() ? RenderingDeviceStatus.Ok : RenderingDeviceStatus.CannotReset;
                        }
                        else
                        {
                            theStatus = RenderingDeviceStatus.CannotReset;
                        }
                    }
                // Reading this property can itself reset the device and notify all display items.
                return theStatus;
            }
        }

        /// <summary>
        /// Renders the entire display. This method is identical to calling <see cref="RenderDisplayList"/> -
        /// the two methods are provided to make the functionality of this DisplayEngine clearer to the client.
        /// </summary>
        private void RenderScene()
        {
            lock (this)
            {
                // Checking both flags under the instance lock means only one render runs at a
                // time. A second call returns instead of waiting.
                if (resetRequired || rendering)
                {
                    return;
                }

                rendering = true;
            }

            // If CheckInitialised throws, the finally block still clears the rendering flag.
            try
            {
                // make sure we're initialised
                CheckInitialised();

                // prepare for rendering
                CancelEventArgs ce = new CancelEventArgs(false);
                // A handler that sets Cancel skips both the display list and RenderSceneComplete
                // for this frame.
                OnBeginRenderScene(ce);

                // bail out if we need to cancel it
                if (!ce.Cancel)
                {
                    // render the display list for this scene
                    RenderDisplayList();

                    // notify any listeners for any additional rendering they want to perform
                    OnRenderSceneComplete();
                }
            }
            finally
            {
                lock (this)
                {
                    // The flag is cleared under the same lock StartResize polls with.
                    rendering = false;
                }
            }
        }

        /// <summary>
        /// Reports an error.
        /// </summary>
        /// <param name="source">The source of the error.</param>
        /// <param name="error">The exception.</param>
        /// <param name="methodName">Name of method that reported the error.</param>
        protected virtual void ReportError(Object source, Exception error, string methodName)
        {
            // trace the error to the visual studio debugger
            TraceError(source, error, methodName);

            // let the debugger processing the error continue by enabling breaking on exceptions
            Trace.Assert(!breakOnError, "Exception caught in the display engine. [breakOnError == true]");

            // raise the display engine error event - allowing others to handle it
            OnError(new DisplayEngineErrorEventArgs(new DisplayEngineException("Display Engine Error", error), source, methodName));
        }

        /// <summary>
        /// Called when an exception occurs in the display engine.
        /// </summary>
        /// <remarks>
        /// To handle this event in your own code, you should create a handler and then attach it to the <see cref="Error"/> event.
        /// </remarks>
        /// <param name="e">The <see cref="DisplayEngineErrorEventArgs"/> encapsulating the error information.</param>
        protected virtual void OnError(DisplayEngineErrorEventArgs e)
        {
            if (d != null)
            {
                // Handlers run on the thread that hit the error, which may be a render call or the
                // watchdog tick.
                d(this, e);
            }
        }

        /// <summary>
        /// Traces the error.
        /// </summary>
        /// <param name="source">The error source.</param>
        /// <param name="error">The error.</param>
        /// <param name="methodName">Name of the method that reported the error.</param>
        protected void TraceError(Object source, Exception error, string methodName)
        {
            Trace.WriteLine("DISPLAY ENGINE ERROR: ");
            Trace.Indent();
            if (source != null)
            {
                Trace.WriteLine(String.Format("Error source: {0}", source.ToString()));
            }

            if (methodName != null)
            {
                Trace.WriteLine(String.Format("Method Name: {0}", methodName));
            }

            if (verboseErrorTracing)
            {
                Trace.WriteLine(String.Format("Stack trace: {0}", error.StackTrace));
            }

            // trace the error type and the error message
            Trace.WriteLine(String.Format("Exception Type: {0}", error.GetType().Name));
            Trace.WriteLine(String.Format("Error Description: {0}", error.Message));

            // you were trying to perform the operation here...
            if (error is DirectXException)
            {
                // TargetSite is the method that threw the DirectX exception.
                DirectXException dxe = error as DirectXException;
                Trace.WriteLine(String.Format("DirectX method: {0}", dxe.TargetSite.Name));
            }

            // make sure we trace the innermost exception
            if (error.InnerException != null)
            {
                // The recursion walks the whole InnerException chain, nested one indent level
                // deeper each time. Source and method name are printed only for the outer
                // exception.
                TraceError(null, error.InnerException, null);
            }

            Trace.Unindent();
        }

        /// <summary>Handler for notification that the display window is about to be resized.</summary>
        /// <param name="sender">The object that is going to be resized.</param>
        /// <param name="e">
        /// Contains a parameter that can be set to true to cancel the resize event.
        /// See Remarks.
        /// </param>
        /// <remarks>
        /// The function always sets <c>e.Cancel</c> to <b>true</b>.
        /// </remarks>
        private void DeviceResizingHandler(object sender, CancelEventArgs e)
        {
            // Prevent the form being resized
            e.Cancel = true;
        }

        // The Microsoft code uses another method to set the maximum resizes to the max backbuffer size
        // This method is similar but also controls the Height
        private void AdjustDisplaySize()
        {
            // The width and height are each clamped to the device's maximum texture size. The
            // window border, taken as outer size minus client size, is added back. Example: limit
            // 4096 with a 16-pixel border gives a window width of 4112.
            int extraWidth;
            // If the display size is more than the maximum allowed then we adjust it to the constraints
            if (theDisplayWindow.ClientRectangle.Width > maxBackbufferWidth)
            {
                // Look at the extra width in the form
                extraWidth = theDisplayWindow.Width - theDisplayWindow.ClientRectangle.Width;
                // Set the width to the extra to the edges plus the max texture backbuffer width
                theDisplayWindow.Width = maxBackbufferWidth + extraWidth;
            }
            // Look for similar with height
            if (theDisplayWindow.ClientRectangle.Height > maxBackbufferHeight)
            {
                int extraHeight;
                extraHeight = theDisplayWindow.Height - theDisplayWindow.ClientRectangle.Height;
                theDisplayWindow.Height = maxBackbufferHeight + extraHeight;
            }
        }

        /// <summary>
        /// Called when a resize of the display window has started and causes the display engine to stop rendering.
        /// </summary>
        public void StartResize()
        {
            // Each pass samples the rendering flag under the lock and sleeps 10 ms only while
            // rendering is in progress. The loop always runs to the 1000 ms count, and the last
            // sample decides the outcome.
            int ms = 0;
            bool currentRenderState = true;
            DisplayEngineException exc;

            do
            {
                lock (this)
                {
                    currentRenderState = rendering;
                }
                if (currentRenderState)
                {
                    // sleep for StartResizeSleep (10ms) 
                    Thread.Sleep(StartResizeSleep);
                }
                // increment by StartResizeSleep (10ms) until StartResizeTimeout (1000).
                ms += StartResizeSleep;
            } while (ms <= StartResizeTimeout);

            // report error if we have got stuck here
            if (currentRenderState)
            {
                // The timeout is reported through the Error event and also thrown to the caller.
                exc = new DisplayEngineException("Timed out waiting for rendering to complete.");
                ReportError(this, exc, "StartResize");
                throw exc;
            }

            lock (this)
            {
                // Setting resetRequired blocks new renders and lets the watchdog rebuild the
                // device at the new size.
                resetRequired = true;
            }
            // Items release their device resources now, before the resize changes the back buffer.
            DeviceLostHandler(theGraphicsDevice, EventArgs.Empty);
        }

        /// <summary>Called when the display window has completed its resize operation and re-enables rendering.</summary>
        /// <remarks>This method does nothing.</remarks>
        public void ResizeComplete()
        {
        }

        // If the device gets reset this is the code called following the reset
        /// <summary>
        /// perform any activities to do with resetting the rendering display.
        /// </summary>
        /// <param name="device">reference to the direct3d device.</param>
        /// <param name="e">Event Arguments, not used.</param>
        /// <exception cref="DisplayEngineException">thrown if an unhandled exception occurs when resetting the device.</exception>
        private void DeviceResetHandler(Object device, EventArgs e)
        {
            try
            {
                OnGraphicsDeviceReset(new GraphicsDeviceEventArgs(device as Device));
                // resetRequired is cleared only if the reset notification returns without
                // throwing. Otherwise the error is reported and the watchdog keeps retrying.
                resetRequired = false;
            }
            catch (Exception ex)
            {
                ReportError(null, ex, "");
            }
        }

        /// <summary>
        /// called when the graphics device has been reset - this method will also reset all display items in the display list;
        /// to prevent this just handle the <see cref="System.ComponentModel.CancelEventArgs"/> "cancel" event.
        /// </summary>
        /// <param name="e"><see cref="GraphicsDeviceEventArgs"/></param>
        protected virtual void OnGraphicsDeviceReset(GraphicsDeviceEventArgs e)
        {
            // Items are reset before GraphicsDeviceReset listeners run, so listeners see items
            // that are ready. Per-item failures are reported, not thrown.
            ResetDisplayList(true);

            if (GraphicsDeviceReset != null)
            {
                GraphicsDeviceReset(this, e);
            }
        }

        /// <summary>
        /// Resets all of the display items in the display list
        /// </summary>
        /// <param name="continueOnError">if true, continue trying to reset all items in the display list</param>
        protected void ResetDisplayList(bool continueOnError)
        {
            // if anyone is rendering then take the device offline and stop rendering
            lock (theDisplayList.SyncRoot)
            {
                // lock for reset
                foreach (IDisplayItem item in theDisplayList)
                {
                    try
                    {
                        // When continueOnError is false, the first failure stops the loop and the
                        // remaining items are not reset.
                        ResetDisplayItem(item);
                    }
                    catch (Exception error)
                    {
                        if (continueOnError)
                        {
                            ReportError(item, error, "Reset");
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// called when a display item gets reset by the display engine
        /// </summary>
        /// <param name="item">The <see cref="IDisplayItem"/> that has been reset or rebuilt.</param>
        /// <remarks>notifies <see cref="IDisplayItem"/>s that they should reset or rebuild their direct3d resources.</remarks>
        protected virtual void ResetDisplayItem(IDisplayItem item)
        {
            // Each item gets fresh arguments carrying the current device.
            ResetEventArgs re = new ResetEventArgs(theGraphicsDevice);
            item.Reset(re);
        }

        // On device loss we want to cancel everything
        /// <summary>
        /// when the graphics device has been lost
        /// </summary>
        /// <param name="device">reference to the direct3d device that is lost.</param>
        /// <param name="e">Event Arguments, not used.</param>
        private void DeviceLostHandler(Object device, EventArgs e)
        {
            // The device and event arguments are ignored. Loss is always handled for the engine's
            // own device.
            OnGraphicsDeviceLost();
        }

        /// <summary>called when the graphics device has been lost</summary>
        /// <remarks>listeners are notified via the <see cref="GraphicsDeviceLost"/> event.</remarks>
        protected virtual void OnGraphicsDeviceLost()
        {
            // give our display items a chance to free resources
            DisplayListDeviceLost();

            // Items release their resources before external listeners are told, so listeners can
            // rely on items no longer holding device resources.
            if (GraphicsDeviceLost != null)
            {
                GraphicsDeviceLost(this, new EventArgs());
            }
        }

        /// <summary>lets all display items know that the direct3d device has been lost.</summary>
        /// <remarks>
        /// <p/>this method should be called whenever the device is lost and allows display items to release any direct3d resources that they are current using.
        /// <p/>after calling this method it will be necessary to call <see cref="ResetDisplayList"/> to reset all the resources the items are using.
        /// </remarks>
        protected void DisplayListDeviceLost()
        {
            // if anyone is rendering then take the device offline and stop rendering
            lock (theDisplayList.SyncRoot)
            {
                foreach (IDisplayItem item in theDisplayList)
                {
                    try
                    {
                        // A failing item is reported and the others are still notified, so one
                        // item cannot keep the rest holding resources.
                        item.DeviceLost();
                    }
                    catch (Exception error)
                    {
                        ReportError(item, error, "DeviceLost");
                    }
                }
            }
        }

        /// <summary>helper method that tries to reset the direct3d device.</summary>
        /// <returns>true if the device could successfully be reset; <c>false</c> if the device could not be reset.</returns>
        /// <remarks>
        /// this method is called to try and reset the device when it is in a lost state.  it will also call all the display items <see cref="IDisplayItem.DeviceLost"/>
        /// to allow display items to release direct3d resources so they can be reset by the subsequent call to <see cref="ResetDisplayList"/>
        /// </remarks>
        private bool ResetDevice()
        {
            int result;

            try
            {
                // try and check the coop level
                theGraphicsDevice.CheckCooperativeLevel(out result);

                // 88760868 DEVICELOST - the device is lost and cannot be reset
                // 88760869 DEVICENOTRESET - the device is not lost but we need to reset it
                // 00000000 D3D_OK -- the device status is fine
                if (result != unchecked((int)0x88760868))
                {
                    // Reset is attempted both when the device reports it needs a reset and when it
                    // reports OK. Only the lost state waits for a later try.
                    if (result == unchecked((int)0x88760869) || result == 0x00000000)
                    {
                        //
                        // For sample code only - prevents the device resetting due to wrong size
                        // Problem is the scrolling rendering view has to be fixed in order to prevent this
                        if ((theDisplayWindow.ClientRectangle.Width <= 0) ||
                            (theDisplayWindow.ClientRectangle.Height <= 0))
                        {
                            // A minimized or zero-sized window cannot provide a back buffer size,
                            // so the reset waits until the window has an area.
                            return false;
                        }
                        // Adjust the width/height
                        AdjustDisplaySize();
                        // reset "params" to force width and height to use current size of window
                        PresentParameters presentParams = theGraphicsDevice.PresentationParameters.Clone() as PresentParameters;
                        // A zero width and height make Direct3D size the windowed back buffer from
                        // the window's current client area, after AdjustDisplaySize has clamped
                        // it.
                        presentParams.BackBufferHeight = 0;
                        presentParams.BackBufferWidth = 0;

                        // deal with the device
                        DeviceLostHandler(theGraphicsDevice, EventArgs.Empty);
                        // Direct3D requires items to release their resources, through the lost
                        // handler just called, before Reset. Reset fails otherwise.
                        theGraphicsDevice.Reset(presentParams);

                        // need to check the level again to double-check
                        if (theGraphicsDevice.CheckCooperativeLevel(out result))
                        {
                            // reset passed - update resources on
                            DeviceResetHandler(theGraphicsDevice, EventArgs.Empty);
                            // The reset counts as successful only if the second cooperative level
                            // check passes. Items then rebuild and resetRequired is cleared.
                            return true;
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // Exceptions from Reset are reported on every failed attempt, which can repeat on
                // each watchdog tick while the device stays unavailable.
                ReportError(null, error, "ResetDevice");
            }

            // the reset failed
            return false;
        }

        /// <summary>Internal method that starts the watchdog timer.</summary>
        /// <remarks>The watchdog timer continually attempts to reset the device if it is lost.</remarks>
        private void StartWatchdogTimer()
        {
            if (theWatchdogTimer == null)
            {
                // A Windows Forms timer ticks on the window's thread, which is where device resets
                // must run. It is created once and reused across restarts.
                theWatchdogTimer = new System.Windows.Forms.Timer();
                // The timer ticks every 50 ms. A tick does nothing unless resetRequired is set.
                theWatchdogTimer.Interval = 50; // 50msecs, still decent enough IMO
                theWatchdogTimer.Tick += new EventHandler(OnWatchdogTimerTick);
            }
            theWatchdogTimer.Enabled = true;
        }

        /// <summary>
        /// Stops the watchdog timer.
        /// </summary>
        private void StopWatchdogTimer()
        {
            if (theWatchdogTimer != null)
            {
                theWatchdogTimer.Enabled = false;
            }
        }

        /// <summary>called when the watchdog tries indicates to the render engine that it should reset the graphics device.</summary>
        /// <param name="sender">the originator of the watchdog tick (the render engine).</param>
        /// <param name="e">the event parameters - not used.</param>
        private void OnWatchdogTimerTick(Object sender, EventArgs e)
        {
            // device is lost, reset it if possible
            if (resetRequired && ResetDevice())
            {
                // redraw the display
                Invalidate();
            }
        }

        /// <summary>
        /// Used internally by display items
        /// </summary>
        /// <param name="serviceType">The type of the service to request</param>
        /// <returns>The service provider item</returns>
        internal object InternalGetService(Type serviceType)
        {
            return GetService(serviceType);
        }

        /// <summary>
        /// Used internally by display items
        /// </summary>
        /// <param name="item">The item requesting the invalidate</param>
        internal void InternalInvalidateDisplayItem(IDisplayItem item)
        {
            InvalidateDisplayItem(item);
        }

        /// <summary>
        /// Internal method to report errors
        /// </summary>
        /// <param name="item">The display item reporting the error</param>
        /// <param name="error">The error</param>
        /// <param name="methodName">The method in which the error occurred</param>
        internal void InternalReportDisplayItemError(IDisplayItem item, Exception error, string methodName)
        {
            this.ReportError(item, error, methodName);
        }

        /// <summary>
        /// Internal method to reset display item
        /// </summary>
        /// <param name="item">The display item to reset</param>
        internal void InternalResetDisplayItem(IDisplayItem item)
        {
            ResetDisplayItem(item);
        }
    }
}
