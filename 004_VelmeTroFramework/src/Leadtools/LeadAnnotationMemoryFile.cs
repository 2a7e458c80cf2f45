/*
 * Keeps annotation data saved in LEADTOOLS native format in an unmanaged memory block, so
 * annotations saved from one container can be loaded into another. Because the constructor is
 * protected, outside subclasses an instance comes from SaveAnnotationData, and Load can then be
 * called repeatedly until disposal. The block is freed with Marshal.FreeHGlobal by Dispose or by
 * the finalizer, and a zero handle marks it as released.
 */
using System;
using System.Runtime.InteropServices;
using LTANNLib;

namespace VelmeTro.Framework.LeadtoolsAnnotation
{
    internal class LeadAnnotationMemoryFile : IDisposable
    {
        /// <summary>
        /// Handle of the unmanaged block, held as an int; zero means released.
        /// </summary>
        private int _hMem;
        private int _memorySize;

        public static LeadAnnotationMemoryFile SaveAnnotationData(LEADRasterAnnotationClass annotationContainer)
        {
            if (annotationContainer == null)
            {
                throw new ArgumentNullException("annotationContainer");
            }

            int hMem = 0;
            int memorySize = 0;
            // AnnSaveMemory fills hMem and memorySize through the ref arguments.
            short errorCode = annotationContainer.AnnSaveMemory(ref hMem, AnnFMTConstants.ANNFMT_NATIVE, false, ref memorySize, LTRASTERIOLib.SaveModifyConstants.SAVE_OVERWRITE, 0);
            // Any of the three failure signals, a non-zero code, a zero handle or a zero size,
            // throws instead of returning an instance.
            if (errorCode != 0 || hMem == 0 || memorySize == 0)
            {
                throw new Exception("Error saving annotation data to memory file [Error code: " + errorCode + "].");
            }

            return new LeadAnnotationMemoryFile(hMem, memorySize);
        }

        public void Load(LEADRasterAnnotationClass annotationContainer)
        {
            if (annotationContainer == null)
            {
                throw new ArgumentNullException("annotationContainer");
            }
            // The handle is zeroed by Dispose, so loading after disposal throws
            // ObjectDisposedException.
            if (_hMem == 0)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }

            short errorCode = annotationContainer.AnnLoadMemory(_hMem, _memorySize, 0);
            if (errorCode != 0)
            {
                throw new Exception("Error loading annotation data from memory file [Error code: " + errorCode + "].");
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Zero handle and zero size are rejected, so a live instance always holds a block.
        /// </summary>
        protected LeadAnnotationMemoryFile(int hMem, int memorySize)
        {
            if (hMem == 0)
            {
                throw new ArgumentException("Null memory handle.", "hMem");
            }
            if (memorySize == 0)
            {
                throw new ArgumentException("Invalid memory size (size = 0).", "memorySize");
            }

            _hMem = hMem;
            _memorySize = memorySize;
        }

        ~LeadAnnotationMemoryFile()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The zero check lets Dispose and the finalizer both run without freeing the block
            // twice.
            if (_hMem != 0)
            {
                Marshal.FreeHGlobal(new IntPtr(_hMem));
                _hMem = 0;
                _memorySize = 0;
            }
        }
    }
}
