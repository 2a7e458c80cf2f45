// Stand-in for DMSoft SkinCrafter (a commercial Windows skinning library). Only the members
// Skinner calls. It keeps the skin file and the set of decorated windows; it paints nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace DMSoft
{
    public class SkinCrafter
    {
        private static bool _initialised;
        private bool _decorating;
        private string _skinFile;
        private readonly List<int> _decorated = new List<int>();

        public static void Init() { _initialised = true; }

        public static void Terminate() { _initialised = false; }

        /// <summary>The licence data of the real library; the stand-in has none to check.</summary>
        public void InitLicenKeys(string purchaseId, string regName, string company, string eMail, string key) { }

        public void InitDecoration(bool global)
        {
            if (!_initialised)
                throw new InvalidOperationException("SkinCrafter.Init was not called");
            _decorating = true;
        }

        public void DeInitDecoration()
        {
            _decorating = false;
            _decorated.Clear();
        }

        public void LoadSkinFromFile(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Skin file not found", fileName);
            _skinFile = fileName;
        }

        public void ApplySkin()
        {
            if (!_decorating || _skinFile == null)
                throw new InvalidOperationException("No skin loaded");
        }

        public void DoDecorate(int hWnd)
        {
            if (!_decorated.Contains(hWnd))
                _decorated.Add(hWnd);
        }

        public void DoNotDecorate(int hWnd)
        {
            _decorated.Remove(hWnd);
        }
    }
}
