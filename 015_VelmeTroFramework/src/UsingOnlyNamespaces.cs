// Namespaces that part 015 imports by `using` but whose types it does not use (their types are
// not in this code base). Declared here so the imports resolve.
namespace VelmeTro.Framework.FrameworkKernel { }
namespace VelmeTro.Framework.Component { }
namespace VelmeTro.Framework.Design { }
namespace VelmeTro.Framework.Services { }
namespace VelmeTro.Framework.UI { }
namespace VelmeTro.Framework.AutoFocusing.Dlg { }
namespace VelmeTro.Utilities { }
namespace VelmeTro.ImageDisplay { }
namespace VelmeTro.MotorizedDevices { }
namespace VelmeTro.ExceptionManagement { }
namespace VelmeTro.ExceptionHandling { }
namespace VelmeTro.Drawing.UI { }
namespace VelmeTro.DisplayServices.ImageDisplay { }
namespace VelmeTro.CoreServices { }
namespace VelmeTro.HardwareModel.LightEmittingDevices { }
namespace Alrinor.SP8.MicroscopeHardware.Model { }
namespace Lmd { }
namespace Alrinor.GUI { }
