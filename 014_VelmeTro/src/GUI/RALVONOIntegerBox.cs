using System;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;

namespace VelmeTro.GUI
{
	/// <summary>
	/// This control allows numbers to be typed; no other characters are allowed.
	/// Negative signs are not allowed.
	/// </summary>
	/// <seealso cref="RALVONOTextBox"/>
	public class RALVONOIntegerBox : RALVONOTextBox
    {
		//Style int for CreateParams
        private const int ES_NUMBER = 0x2000;


		/// <summary>
		/// Overrides the CreateParams property.
		/// </summary>
		/// <seealso cref="Control.CreateParams"/>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // ES_NUMBER makes the native edit accept only digit keys, so no minus sign can be
                // typed; pasted text is not filtered by this style.
                cp.Style |= ES_NUMBER;
                return cp;
            }
        }

		/// <summary>
		/// Sets/ Gets the value of the IntegerBox as type int.
		/// </summary>
		/// <remarks> Only to be used if this control is used for input purposes and not for display.
		/// The current culture depending conversion from string to int is used.
		/// </remarks>
		[Browsable(false)]
		public int Int32Value
		{
			get
			{
				// Empty text reads as 0; other text is parsed with the current culture and throws
				// on overflow, e.g. 40000 for Int16Value.
				if(Text.Length>0)
					return Int32.Parse(Text);
				else
					return 0;
			}
			set
			{
				// Negative values can be set here even though they cannot be typed.
				this.Text=value.ToString(CultureInfo.CurrentUICulture);
			}
		}
	
		/// <summary>
		/// Sets/ Gets the value of the IntegerBox as type short.
		/// </summary>
		/// <remarks> Only to be used if this control is used for input purposes and not for display.
		/// The current culture depending conversion from string to short is used.
		/// </remarks>
		[Browsable(false)]
		public short Int16Value
		{
			get
			{
				if(Text.Length>0)
					return Int16.Parse(Text);
				else
					return 0;
			}
			set
			{
				this.Text=value.ToString(CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// Sets/ Gets the value of the IntegerBox as type long.
		/// </summary>
		/// <remarks> Only to be used if this control is used for input purposes and not for display.
		/// The current culture depending conversion from string to long is used.
		/// </remarks>
		[Browsable(false)]
		public long Int64Value
		{
			get
			{
				if(Text.Length>0)
					return Int64.Parse(Text);
				else
					return 0;
			}
			set
			{
				this.Text=value.ToString(CultureInfo.CurrentUICulture);
			}
		}
    }
}
