/*
 * Opens the hardware model on demand and hands out cached microscope component wrappers by name.
 * The first GetObject call runs Initialise, which reads the configured microscope and checks the
 * connected name against the configured stand. It then resolves the root unit, picks Discovery or
 * Skywalker from the configuration text and builds the simplified model. Components created
 * afterwards are kept in componentsArray under their lower-cased identifier and optional component
 * type, and later requests reuse them. DeInitialise destroys the cached components, disposes the
 * model and unit, and clears the flags so the next GetObject opens again.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework.MicControl.Discovery;

namespace VelmeTro.Framework.MicControl
{
	//Helper class to return instances of MCM classes
	internal class MCMClassFactory
	{
		/// <summary>
		/// These are searched for in the lower-cased configuration string to choose the microscope
		/// type.
		/// </summary>
		private const string discoveryIdText					= "discovery";
		private const string skywalkerIdText					= "skywalker";

		private HWModelWrp hwModelWrp							= null;
		private VelmeTro.HardwareModel.Unit rootUnit	= null;
		private MicroscopeBaseClass root						= null;
		/// <summary>
		/// opened becomes true only once the simplified model has been built. openAttempted stops
		/// GetObject from rerunning Initialise after a failed attempt until DeInitialise clears it.
		/// </summary>
		private	bool opened										= false;
		private bool openAttempted								= false;
		private ArrayList componentsArray						= null; 

		private MicroscopeType currentMicroscopeType			= MicroscopeType.Unknown;

		private bool splashScreenEnabled						= true;

		internal MCMClassFactory( HWModelWrp hwModelWrp )
		{
			this.hwModelWrp = hwModelWrp;
		}

		/// <summary>
		/// Unknown takes the Discovery branch for focus, stand and turrets, but no stage is created
		/// for it.
		/// </summary>
		private enum MicroscopeType { Unknown, Discovery, Skywalker };

		internal void Initialise()
		{
			IxleNor.Enter( true, "MCMClassFactory.Initialise" );
			// Set before anything can fail, so a failed open is not retried automatically by
			// GetObject.
			openAttempted = true;

			componentsArray	= new ArrayList();
			if (hwModelWrp != null && opened == false)
			{
				try
				{
					// The finally block restores the default cursor on every exit, including the
					// early return for a mismatched stand.
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

					string configString = hwModelWrp.ConfigurationInfo_GetMicroscopeConfig();
					// The check only runs when a connected name is reported, and the name must
					// start with the configured stand text. On a mismatch opened stays false, so
					// GetObject returns null for every component.
					if( hwModelWrp.ConnectedMicroscopeName != null &&
						!hwModelWrp.ConnectedMicroscopeName.StartsWith( hwModelWrp.ConfigurationInfo_GetMicroscopeStand() ) )
					{
						// The connected microscope does not match the configured stand
						// (e.g. a Skywalker connected as "DMi8_S" while the configuration reports "DMI8_CS").
						// We exit this method (and keep the microscope root uninitialized), so that possible
						// later calls to acquire a specific hardware component will fail gracefully.
						return;
					}

					if (configString != null)
					{
						// A case-sensitive comparison against the resource string. When it
						// matches, no unit is requested, rootUnit stays null and the model is not
						// opened.
						if ( String.Compare( configString, Resources.GetString( "noMic" ), false, CultureInfo.InvariantCulture ) != 0 )
						{
							try
							{
								rootUnit = hwModelWrp.GetUnit( configString );
							}
							catch( VelmeTro.HardwareModel.Exception hwe )
							{
								// A hardware-model failure is only traced; rootUnit stays null and
								// the trace below reports it.
								IxleNor.Trace( true, "HardwareModel.Exception caught: " + hwe.GetErrorText() );
							}
							// Lower-cased only after GetUnit has received the original text.
							// "discovery" is tested first, so a string containing both names
							// counts as Discovery.
							configString = configString.ToLower( CultureInfo.InvariantCulture );
							if (configString.IndexOf( discoveryIdText ) >= 0)
							{
								currentMicroscopeType = MicroscopeType.Discovery;
							}
							else if( configString.IndexOf( skywalkerIdText ) >= 0 )
							{
								currentMicroscopeType = MicroscopeType.Skywalker;
							}
						}

						if (rootUnit != null)
						{
							root = hwModelWrp.GetSimplifiedMicroscopeModel( rootUnit );
							opened = true;
						}
						else
						{
							IxleNor.Trace( true, "HWModelWrp.GetUnit( " + configString + " ) returned null" );
						}
					}
					else
					{
						IxleNor.Trace( true, "HWModelWrp.ConfigurationInfo_GetMicroscopeConfig() returned null" );
					}
				}
				finally
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				}
			}
			IxleNor.Leave( true, "MCMClassFactory.Initialise" );
		}

		internal void DeInitialise()
		{
			// Each cached wrapper is destroyed before the cache is dropped.
			if (componentsArray != null)
			{
				foreach (ComponentsArrayElement arrayElement in componentsArray)
				{
					arrayElement.Component.Destroy();
				}
			}

			// set it to null to start all over again if microscope is switched off and back on
			// This is necessary in order to prevent access to a microscope component that does not exist anymore.
			componentsArray = null;

			opened = false;

			// reset the flag so that initialisation is attempted again
			openAttempted = false;

			// Root is disposed before rootUnit, the unit it was built from.
			if ( root != null  )
			{
				// root and rootUnit are cleared after disposal, so they are neither disposed again
				// nor reused by a later reopen.
				hwModelWrp.DisposeSimplifiedMicroscopeModel( root );
				root = null;
			}
			if( rootUnit != null )
			{
				hwModelWrp.DisposeUnit( rootUnit );
				rootUnit = null;
			}
		}

		/// <summary>
		/// Cache entry pairing a lower-cased identifier with a component. Lookups by type compare
		/// against the component's own ComponentType, not the type stored here.
		/// </summary>
		private class ComponentsArrayElement
		{
			private readonly string				identifier	= null;
			private readonly IMcmComponent		component	= null;
			private readonly IMcmComponentType	componentType = null;

			internal ComponentsArrayElement( string id, ref IMcmComponent comp )
				: this( id, ref comp, null )
			{ }

			internal ComponentsArrayElement( string id, ref IMcmComponent comp, IMcmComponentType compType )
			{
				identifier	= id;
				component	= comp;
				componentType = compType;
			}

			internal string Identifier
			{
				get
				{
					return identifier;
				}
			}

			internal IMcmComponent Component
			{
				get
				{
					return component;
				}
			}

			internal IMcmComponentType ComponentType
			{
				get
				{
					return componentType;
				}
			}
		}

		internal VelmeTro.HardwareModel.Unit RootHardwareUnit
		{
			get
			{
				return rootUnit;
			}
		}

		internal bool SplashScreenEnabled
		{
			get
			{
				return splashScreenEnabled;
			}
			set
			{
				splashScreenEnabled = value;
			}
		}

		internal IMcmComponent GetObject( string componentIdentifier)
		{
			return GetObject( componentIdentifier, null );
		}

		internal IMcmComponent GetObject( string componentIdentifier, IMcmComponentType componentType )
		{
			// Runs at most once per open cycle; after a failed attempt, opened stays false and
			// null is returned.
			if (opened == false && openAttempted == false)
			{
				Initialise();
			}

			IMcmComponent component = null;

			if (opened == true)
			{

				// The identifier must not be null here, since this call lies outside the try.
				// Lower-casing makes "Focus" and "focus" share one cache entry.
				componentIdentifier = componentIdentifier.ToLower(CultureInfo.InvariantCulture);
				if (componentsArray != null)
				{
					bool newObject = false;
					try
					{
						switch (componentIdentifier)
						{
							case "focus":
								// A missing type is replaced by the default before the lookup, so
								// the cached entry records that default type.
								if( componentType == null )
								{
									componentType = Focus.DefaultComponentType;
								}
								component = GetComponentFromArray( componentIdentifier, componentType );

								if( component == null )
								{
									switch( currentMicroscopeType )
									{
										case MicroscopeType.Skywalker :
											component = new VelmeTro.Framework.MicControl.Skywalker.SkywalkerFocus( root, componentType as FocusComponentType );
											newObject = true;
											break;
										
										case MicroscopeType.Discovery :
										default:
											component = DiscoveryFocus.Create( root, componentType as FocusComponentType );
											newObject = true;
											break;
									}
								}

								break;

							case "stage":
								// Looked up without a type, so any cached stage is reused.
								component = GetComponentFromArray( componentIdentifier );

								// A stage is only created for a recognised microscope type; for
								// Unknown the result is null.
								if( component == null && 
									( currentMicroscopeType == MicroscopeType.Discovery || currentMicroscopeType == MicroscopeType.Skywalker ) )
								{
									component = DiscoveryStage.Create(root);
									newObject = true;
								}
								break;

							case "stand":
								component = GetComponentFromArray( componentIdentifier );
								if( component == null )
								{
									switch( currentMicroscopeType )
									{
										case MicroscopeType.Skywalker :
											component = new VelmeTro.Framework.MicControl.Skywalker.SkywalkerStand(root);
											newObject = true;
											break;

										case MicroscopeType.Discovery :
										default:
											component = new DiscoveryStand(root);
											newObject = true;
											break;
									}
								}
								break;

							case "objective_turret":
								component = GetComponentFromArray( componentIdentifier );
								if( component == null )
								{
									switch( currentMicroscopeType )
									{
										case MicroscopeType.Skywalker :
											component = new VelmeTro.Framework.MicControl.Skywalker.SkywalkerObjectiveTurret( root );
											newObject = true;
											break;

										case MicroscopeType.Discovery :
										default:
											component = new DiscoveryObjectiveTurret( root );
											newObject = true;
											break;
									}
								}
								break;

							case "filter_turret":
								component = GetComponentFromArray( componentIdentifier );
								if( component == null )
								{
									switch( currentMicroscopeType )
									{
										case MicroscopeType.Skywalker:
											component = DiscoveryFilterTurret.GetObject( root );
											newObject = true;
											break;
									
										case MicroscopeType.Discovery:
										default:
											component = DiscoveryFilterTurret.GetObject(root);
											newObject = true;
											break;
									}
								}
								break;
							case "shutter":
								// With a null type this reuses whichever shutter is cached first.
								// The cast yields null when the type is not a
								// ShutterComponentType.
								component = GetComponentFromArray( componentIdentifier, componentType );
								if (component == null)
								{
									component = DiscoveryShutter.Create(root, componentType as ShutterComponentType);
									newObject = true;
								}
								break;
							default:
								// An unknown identifier lands in the ArgumentException handler
								// below, so the caller receives null rather than an exception.
								throw new ArgumentException(Resources.GetString("invalidComponentIdentifier"), "componentIdentifier");
						}
					}
					catch( HardwareNotSupportedException )
					{
						// Hardware that reports no support for the component yields null and
						// nothing is cached.
						component = null;
					}
					catch( ArgumentException )
					{
						// Also catches ArgumentException subclasses thrown by the component
						// constructors and factories.
						component = null;
					}

					if (component != null)
					{
						// Only newly created components are added; cache hits are returned without
						// a second entry.
						if (newObject == true)
						{
							if (componentType == null)
							{
								componentsArray.Add(new ComponentsArrayElement(componentIdentifier, ref component));
							}
							else
							{
								componentsArray.Add( new ComponentsArrayElement( componentIdentifier, ref component, componentType ) );
							}
						}
					}
				}
			}
			return component;
		}

		internal bool HardwareConnected
		{
			get
			{
				// False until an Initialise call has built the model, and false again after
				// DeInitialise.
				return opened;
			}
		}

		private IMcmComponent GetComponentFromArray( string identifier )
		{
			return GetComponentFromArray( identifier, null );
		}

		/// <summary>
		/// The first entry with the same identifier wins. When a type is given, the component must
		/// implement IMcmTypeVariation and its ComponentType must have exactly the same runtime
		/// type. For example, a cached focus of type A is not reused for a request of type B, so
		/// GetObject creates a second "focus" entry.
		/// </summary>
		private IMcmComponent GetComponentFromArray( string identifier, IMcmComponentType componentType )
		{
			IMcmComponent component = null;
			ComponentsArrayElement arrayElement = null;

			if( componentsArray != null )
			{
				foreach (object oi in componentsArray)
				{
					arrayElement = oi as ComponentsArrayElement;
					if (arrayElement != null )
					{
						if( arrayElement.Identifier == identifier )
						{
							if( componentType != null )
							{
								// component has to be of specified type
								IMcmTypeVariation componentTypeVariation = arrayElement.Component as IMcmTypeVariation;
								if( componentTypeVariation != null )
								{
									// GetType equality, so a subclass of the requested type does
									// not match.
									if( componentType.GetType() == componentTypeVariation.ComponentType.GetType() )
									{
										// found
										component = arrayElement.Component;
										break;
									}
								}
							}
							else
							{
								// found
								component = arrayElement.Component;
								break;
							}
						}
					}
				}
			}
			return component;
		}

		internal MicroscopeBaseClass Root
		{
			get
			{
				// Null until the model is opened, and again after DeInitialise.
				return root;
			}
		}
	}
}
