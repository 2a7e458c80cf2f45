/*
 * Header and footer models differ only in their preference key prefix, and each loads its stored
 * settings on construction.
 */
using System.Windows.Forms;
using VelmeTro.Framework.ViewPrinter;

namespace VelmeTro.Framework
{
    internal class HeaderModel : HeaderFooterModel
    {

        public HeaderModel(IUserManager userManager) : base(userManager) 
        {
            // Set before LoadSettings, since every key it reads is built from this prefix.
            _prefix = "header";
            LoadSettings();
        }
    }

    internal class FooterModel : HeaderFooterModel
    {

        public FooterModel(IUserManager userManager) : base(userManager)
        {
            _prefix = "footer";
            LoadSettings();
        }
    }

}
