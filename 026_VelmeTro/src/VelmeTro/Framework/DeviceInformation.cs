/*
 * Finds which storage bus a drive letter sits on. It opens the volume through its Win32 device
 * path and sends a storage property query for the device descriptor. The public checks all go
 * through GetDeviceBusType, which opens the handle with OpenVolume, pins the query struct as
 * input, points the output buffer at a local descriptor and casts its BusType byte to
 * StorageBusType. Any exception inside the query is swallowed and reported as BusTypeUnknown, so
 * callers cannot tell an unknown bus from a failed query. No state is kept between calls; each
 * check reopens and closes the volume.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace VelmeTro.Framework
{
    public class DeviceInformation
    {
        private const uint FILE_SHARE_READ = 1;
        private const uint OPEN_EXISTING = 3;
        private const uint GENERIC_QUERY = 0;

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        private static extern int CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", SetLastError = true)]
        private static extern bool DeviceIoControl(IntPtr hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize, [Out] IntPtr lpOutBuffer, uint nOutBufferSize, ref uint lpBytesReturned, IntPtr lpOverlapped);

        [DllImport("kernel32.dll", EntryPoint = "CreateFile", SetLastError = true)]
        private static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        public DeviceInformation()
        {
        }


        /// <summary>
        /// Check if the specified drive is a removable device.
        /// It will assume a device like compactflash is removable by design.
        /// </summary>
        public static bool IsRemovable(string driveName)
        {
            // BusTypeUnknown counts as removable here, so a drive whose query fails, such as a
            // volume that cannot be opened, is also reported as removable.
            StorageBusType busType = GetDeviceBusType(driveName);
            return busType == StorageBusType.BusTypeUsb || busType == StorageBusType.BusType1394 || busType == StorageBusType.BusTypeUnknown;
        }

        public static bool IsUsbDevice(string driveName)
        {
            return GetDeviceBusType(driveName) == StorageBusType.BusTypeUsb;
        }

        public static bool Is1394Device(string driveName)
        {
            return GetDeviceBusType(driveName) == StorageBusType.BusType1394;
        }

        private static StorageBusType GetDeviceBusType(string driveName)
        {
            // Only the first character is used, so "E:\Data" and "E" both become "E:". An empty
            // string throws from Substring and a null throws as well; both happen before the try
            // block, so they reach the caller instead of returning BusTypeUnknown.
            string deviceName = String.Concat(driveName.Substring(0, 1), ":");

            StorageBusType busType = StorageBusType.BusTypeUnknown;

            System.IntPtr volHandle = System.IntPtr.Zero;

            try
            {
                //open the storage volume	            
                volHandle = OpenVolume(deviceName);

                uint dwOutBytes = 0;

                //setup query

                StoragePropertyQuery query;

                query = new StoragePropertyQuery();

                // Both fields must be set before GCHandle.Alloc below, because Alloc boxes a copy
                // of the struct and later changes to query would not reach the pinned buffer.
                query.QueryType = StorageQueryTypes.PropertyStandardQuery;
                query.PropertyId = StoragePropertyIds.StorageDeviceProperty;

                GCHandle gch = GCHandle.Alloc(query, GCHandleType.Pinned);

                IntPtr pq = gch.AddrOfPinnedObject();

                int inBufferSize = Marshal.SizeOf(query);

                //need to alloc enough memory to hold the resulting structure 
                //as well as any properties on the end of the structure
                StorageDeviceDescriptor devDesc;

                devDesc = new StorageDeviceDescriptor();

                devDesc.Size = (uint)Marshal.SizeOf(devDesc);

                System.IntPtr pdb;

                unsafe
                {
                    // The output buffer is the address of the local devDesc itself, so
                    // DeviceIoControl writes straight into the struct whose BusType is read
                    // afterwards.
                    pdb = new IntPtr(&devDesc);                 //pass the body (First entry) of the allocated structure);
                }

                uint pOutSize = 512;

                // Sends the standard query for the device property; dwOutBytes receives the number
                // of bytes written but is not inspected afterwards.
                bool bResult = DeviceIoControl(volHandle, FSConstants.IOCTL_STORAGE_QUERY_PROPERTY, pq, (uint)inBufferSize, pdb, pOutSize, ref dwOutBytes, IntPtr.Zero);

                if (!bResult)
                {
                    throw new System.Exception(Marshal.GetLastWin32Error().ToString());
                }

                gch.Free();

                //get the bus type for the device
                busType = (StorageBusType)devDesc.BusType;
            }
            catch
            {
            }
            finally
            {
                CloseHandle(volHandle);
            }

            return busType;

        }

        private static System.IntPtr OpenVolume(string DeviceName)
        {
            // The \\.\ prefix turns "E:" into the device path \\.\E:, so the volume itself is
            // opened rather than a file on it.
            System.IntPtr vHandle = CreateFile(@"\\.\" + DeviceName, //file to open
                            GENERIC_QUERY,                 //No access required, just trying to get attribute-level information out
                            FILE_SHARE_READ,               //share mode
                            System.IntPtr.Zero,                           //default security
                            OPEN_EXISTING,                 //disposition
                            0,                             //file attributes
                            System.IntPtr.Zero);                          //don't copy any file's attributes

            // CreateFile signals failure with a handle value of -1. The exception carries the
            // Win32 error code as its message and is caught by GetDeviceBusType.
            if (vHandle.ToInt64() == -1)
            {
                throw new System.Exception(Marshal.GetLastWin32Error().ToString());
            }

            return vHandle;
        }

        protected class FSConstants
        {
            private const UInt32 IOCTL_STORAGE_BASE = 0x2D;
            private const UInt32 METHOD_BUFFERED = 0x00;
            private const UInt32 FILE_ANY_ACCESS = 0x00;

            private static UInt32 CTL_CODE(UInt32 DeviceType, UInt32 Function, UInt32 Method, UInt32 Access)
            {
                return ((DeviceType << 16) | (Access << 14) | (Function << 2) | Method);
            }

            /// <summary>
            /// With device type 0x2D, function 0x500, the buffered method and any access, this
            /// evaluates to 0x2D0000 | 0x1400 = 0x2D1400.
            /// </summary>
            public static UInt32 IOCTL_STORAGE_QUERY_PROPERTY = CTL_CODE(IOCTL_STORAGE_BASE, 0x0500, METHOD_BUFFERED, FILE_ANY_ACCESS);
        };

        /// <summary>
        /// Values follow in sequence from 0, so BusType1394 is 4 and BusTypeUsb is 7. The
        /// descriptor byte is cast straight to this enum, so members must not be reordered and none
        /// may be inserted.
        /// </summary>
        protected enum StorageBusType : int
        {
            BusTypeUnknown = 0x00,
            BusTypeScsi,
            BusTypeAtapi,
            BusTypeAta,
            BusType1394,
            BusTypeSsa,
            BusTypeFibre,
            BusTypeUsb,
            BusTypeRAID,
            BusTypeiSCSI,
            BusTypeSas,
            BusTypeSata,
            BusTypeMaxReserved = 0x7F
        }

        protected enum StoragePropertyIds : int
        {
            StorageDeviceProperty = 0,
            StorageAdapterProperty,
            StorageDeviceIdProperty
        };

        protected enum StorageQueryTypes : int
        {
            PropertyStandardQuery = 0,          // Retrieves the descriptor
            PropertyExistsQuery,                 // Used to test whether the descriptor is supported
            PropertyMaskQuery,                   // Used to retrieve a mask of writeable fields in the descriptor
            PropertyQueryMaxDefined             // use to validate the value
        };

        /// <summary>
        /// Field order and types mirror the native descriptor that DeviceIoControl fills in. With
        /// the default sequential struct layout, reordering or resizing a field moves the offset
        /// from which BusType is read.
        /// </summary>
        unsafe protected struct StorageDeviceDescriptor
        {
            public uint Version;
            public uint Size;
            public byte DeviceType;
            public byte DeviceTypeModifier;
            public bool RemovableMedia;
            public bool CommandQueueing;
            public uint VendorIdOffset;
            public uint ProductIdOffset;
            public uint ProductRevisionOffset;
            public uint SerialNumberOffset;
            public byte BusType;
            public uint RawPropertiesLength;
            public fixed byte RawDeviceProperties[512];
        };

        /// <summary>
        /// Passed by address as the IOCTL input, so its field order and sizes make up the bytes the
        /// driver reads; PropertyId must stay ahead of QueryType.
        /// </summary>
        protected struct StoragePropertyQuery
        {
            public StoragePropertyIds PropertyId;
            public StorageQueryTypes QueryType;
            public byte AdditionalParameters;
        };
    }
}
