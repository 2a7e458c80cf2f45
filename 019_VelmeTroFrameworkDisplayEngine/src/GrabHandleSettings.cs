/*
 * A value type describing grab handle size, fill and border, whose setters reject negative size
 * and thickness. A static Default of size 4, black fill, white border and thickness 1 is built
 * once.
 */
using System;
using System.Drawing;

namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// Because this is a struct, new GrabHandleSettings() bypasses the setters and gives size 0
	/// with empty colours, and reading Default yields a copy that can be changed freely.
	/// </summary>
	public struct GrabHandleSettings
	{
		public static readonly GrabHandleSettings Default;

		public float Size
		{
			get { return _size; }
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("value", value,
						"Size cannot be less than zero.");
				}
				
				_size = value;
			}
		}
		
		public Color FillColour { get; set; }
		
		public float BorderThickness
		{
			get { return _borderThickness; }
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("value", value,
						"Border thickness cannot be less than zero.");
				}
				
				_borderThickness = value;
			}
		}
		
		public Color BorderColour	{get; set; }
		
		private float _borderThickness;
		private float _size;

		static GrabHandleSettings()
		{
			GrabHandleSettings def = new GrabHandleSettings();
			def.Size = 4.0f;
			def.FillColour = Color.Black;
			def.BorderColour = Color.White;
			def.BorderThickness = 1.0f;
			Default = def;
		}
	}
}
