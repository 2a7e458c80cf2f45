/*
 * Maps between pixel positions and values for a track bar with three handles. Handles 1 and 3 each
 * move over their own outer range (OuterMin1..OuterMax1 and OuterMin2..OuterMax2), while handle 2
 * moves over InnerMin..InnerMax, spread over whatever pixel span lies between handles 1 and 3.
 * Horizontal layouts count pixels rightward from rRange.Left, and vertical ones count upward from
 * rRange.Bottom. The pixels-per-unit steps m_Value1Step and m_Value3Step are recomputed when the
 * outer bounds change, and handle 1's step depends on handle 3's current pixel. Handle 2's pixel
 * is rebuilt from Value1 and Value3 each time it is read or set, and the keyboard and wheel
 * overrides here move handle 2.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using RALVONOOrientation = System.Windows.Forms.Orientation;

namespace VelmeTro.GUI
{

    [ToolboxBitmap(typeof(RALVONOMultipleTrackBar), "RALVONOMultipleTrackBar.bmp"), ToolboxItem(true),]
    public class MultipleScaledTrackBar : RALVONOMultipleTrackBar
    {
        public MultipleScaledTrackBar()
        {
        }

        /// <summary>
        /// Converts a pixel position to a handle-2 value. The pixels of handles 1 and 3 are first
        /// refreshed from Value1 and Value3, and the inner range is then spread over the gap
        /// between them. Horizontal example: handle pixels 50 and 150 with InnerMin 0 and InnerMax
        /// 100 give a step of 1, so position 80 yields 30. Vertical example: handle pixels 180 and
        /// 80 give a step of -1, so position 130 yields (130-180)/-1 = 50.
        /// </summary>
        protected override double GetInnerRangeValue(int position)
        {
            double value = 0;
            double step = 0;

            if (Orientation == RALVONOOrientation.Horizontal)
            {
                m_PixelPos1 = rRange.Left + (Value1 - OuterMin1) * m_Value1Step;
                m_PixelPos3 = rRange.Left + (Value3 - OuterMin2) * m_Value3Step;
            }
            else
            {
                m_PixelPos1 = rRange.Bottom - (Value1 - OuterMin1) * m_Value1Step;
                m_PixelPos3 = rRange.Bottom - (Value3 - OuterMin2) * m_Value3Step;
            }

            if (InnerMax - InnerMin != 0)
            {
                step = (m_PixelPos3 - m_PixelPos1) / (InnerMax - InnerMin);
            }

            // An inner range that is empty or reversed ignores the position and returns 1. When
            // the bounds are equal the step is 0, so handle 2 sits on handle 1's pixel.
            if (InnerMin >= InnerMax)
            {
                m_PixelPos2 = m_PixelPos1 + (m_dValue2 - InnerMin) * step;
                return 1;
            }

            // The signed step converts the position in both orientations; with a zero step value
            // stays 0 and is then clamped up to InnerMin.
            if (step != 0)
            {
                value = InnerMin + (position - m_PixelPos1) / step;
            }

            value = Math.Max(InnerMin, value);
            value = Math.Min(InnerMax, value);
            // The clamped value is stored before rounding, so handle 2's pixel follows the pointer
            // smoothly even when the returned value is rounded to an integer below.
            m_dValue2 = value;

            if (m_bUseInteger)
            {
                value = Math.Round(value, 0);
            }

            m_PixelPos2 = m_PixelPos1 + (m_dValue2 - InnerMin) * step;

            return value;
        }

        /// <summary>
        /// Converts a pixel position to handle 1's value on its own scale, and a collapsed or
        /// reversed range simply returns OuterMax1. Horizontal example: with rRange.Left 10,
        /// OuterMin1 0 and a step of 2 px per unit, position 30 gives 10, which is then clamped
        /// into OuterMin1..OuterMax1.
        /// </summary>
        protected override double GetOuterRangeValue_1(int position)
        {
            double value = 0;
            if (OuterMin1 >= OuterMax1)
            {
                return OuterMax1;
            }

            if (Orientation == RALVONOOrientation.Horizontal)
            {
                value = OuterMin1 + (position - rRange.Left) / m_Value1Step;
            }
            else
            {
                // Vertical positions are measured upward from the bottom edge, which is why the
                // subtraction is reversed.
                value = OuterMin1 + (rRange.Bottom - position) / m_Value1Step;
            }

            value = Math.Max(OuterMin1, value);
            value = Math.Min(OuterMax1, value);

            return value;
        }

        /// <summary>
        /// Performs the same conversion as for handle 1, but with handle 3's range
        /// OuterMin2..OuterMax2 and its step m_Value3Step.
        /// </summary>
        protected override double GetOuterRangeValue_3(int position)
        {
            double value = 0;
            if (OuterMin2 >= OuterMax2)
            {
                return OuterMax2;
            }

            if (Orientation == RALVONOOrientation.Horizontal)
            {
                value = OuterMin2 + (position - rRange.Left) / m_Value3Step;
            }
            else
            {
                value = OuterMin2 + (rRange.Bottom - position) / m_Value3Step;
            }

            value = Math.Max(OuterMin2, value);
            value = Math.Min(OuterMax2, value);

            return value;
        }

        /// <summary>
        /// Places handle 1 for the given value and accepts it only if the pixel does not pass
        /// handle 3. When it returns false, m_PixelPos1 keeps its previous value.
        /// </summary>
        protected override bool SetValue1PixelPos(double val_1)
        {
            double pix = 0;

            if (Orientation == RALVONOOrientation.Horizontal)
            {
                pix = rRange.Left + (double)(val_1 - OuterMin1) * m_Value1Step;
            }
            else
            {
                pix = rRange.Bottom - (double)(val_1 - OuterMin1) * m_Value1Step;
            }

            // Vertical pixels grow downward, so there handle 1 must stay at or below handle 3's
            // pixel.
            if (Orientation == RALVONOOrientation.Horizontal ? pix <= m_PixelPos3 : pix >= m_PixelPos3)
            {
                m_PixelPos1 = pix;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Mirrors SetValue1PixelPos: handle 3 may not move before handle 1, meaning left of it
        /// when horizontal or lower on screen when vertical.
        /// </summary>
        protected override bool SetValue3PixelPos(double val_3)
        {
            double pix = 0;

            if (Orientation == RALVONOOrientation.Horizontal)
            {
                pix = rRange.Left + (double)(val_3 - OuterMin2) * m_Value3Step;
            }
            else
            {
                pix = rRange.Bottom - (double)(val_3 - OuterMin2) * m_Value3Step;
            }

            if (Orientation == RALVONOOrientation.Horizontal ? pix >= m_PixelPos1 : pix <= m_PixelPos1)
            {
                m_PixelPos3 = pix;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stores a handle-2 value, clamped into InnerMin..InnerMax, and computes its pixel from
        /// freshly derived pixels for handles 1 and 3. Example: with handle pixels 50 and 150 and
        /// inner range 0..100, a value of 120 is clamped to 100 and lands at pixel 150.
        /// </summary>
        protected override bool SetValue2PixelPos(double val_2)
        {
            m_dValue2 = val_2;
            double step = 0;

            if (Orientation == RALVONOOrientation.Horizontal)
            {
                m_PixelPos1 = rRange.Left + (Value1 - OuterMin1) * m_Value1Step;
                m_PixelPos3 = rRange.Left + (Value3 - OuterMin2) * m_Value3Step;
            }
            else
            {
                m_PixelPos1 = rRange.Bottom - (Value1 - OuterMin1) * m_Value1Step;
                m_PixelPos3 = rRange.Bottom - (Value3 - OuterMin2) * m_Value3Step;
            }

            if (InnerMax - InnerMin != 0)
            {
                step = (m_PixelPos3 - m_PixelPos1) / (InnerMax - InnerMin);
            }

            // With an empty inner range, the unclamped value is kept and the pixel is still
            // placed, but the method returns false without repainting.
            if (InnerMin >= InnerMax)
            {
                m_PixelPos2 = m_PixelPos1 + (m_dValue2 - InnerMin) * step;
                return false;
            }

            m_dValue2 = Math.Max(InnerMin, m_dValue2);
            m_dValue2 = Math.Min(InnerMax, m_dValue2);
            m_PixelPos2 = m_PixelPos1 + (m_dValue2 - InnerMin) * step;

            Invalidate();

            return true;
        }

        /// <summary>
        /// Handle 1's scale runs from the start of the range to handle 3's current pixel rather
        /// than to the far edge. Example: Left 10, handle 3 at pixel 110 and range 0..50 give 2 px
        /// per unit. Bounds that are equal or reversed leave the previous step unchanged.
        /// </summary>
        protected override void CalcStepSizeForValue_1()
        {
            if (OuterMax1 > OuterMin1)
            {
                if (Orientation == RALVONOOrientation.Horizontal)
                {
                    m_Value1Step = (m_PixelPos3 - rRange.Left) / (OuterMax1 - OuterMin1);
                }
                else
                {
                    m_Value1Step = (rRange.Bottom - m_PixelPos3) / (OuterMax1 - OuterMin1);
                }
            }
        }

        /// <summary>
        /// Handle 3's scale covers the full width or height; for example, a width of 200 over the
        /// range 0..100 gives 2 px per unit.
        /// </summary>
        protected override void CalcStepSizeForValue_3()
        {
            if (OuterMax2 > OuterMin2)
            {
                if (Orientation == RALVONOOrientation.Horizontal)
                {
                    m_Value3Step = (double)rRange.Width / (double)(OuterMax2 - OuterMin2);
                }
                else
                {
                    m_Value3Step = (double)rRange.Height / (double)(OuterMax2 - OuterMin2);
                }
            }
        }

        


        /// <summary>
        /// Moves handle 2 from the keyboard: Left/Down and PageUp decrease it, Right/Up and
        /// PageDown increase it, and Home and End jump to the inner bounds. The repaint and scroll
        /// event run for every key, including keys that changed nothing.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            bool bChanged = false;
            int curPos	  = Value2;

            if (e.KeyData == Keys.Left || e.KeyData == Keys.Down)
            {
                curPos -= SmallChange;
                bChanged = true;
            }
            if (e.KeyData == Keys.Right || e.KeyData == Keys.Up)
            {
                curPos += SmallChange;
                bChanged = true;
            }
            if (e.KeyData == Keys.PageUp)
            {
                curPos -= LargeChange;
                bChanged = true;
            }
            if (e.KeyData == Keys.PageDown)
            {
                curPos += LargeChange;
                bChanged = true;
            }
            if (e.KeyData == Keys.Home)
            {
                curPos = InnerMin;
                bChanged = true;
            }
            if (e.KeyData == Keys.End)
            {
                curPos = InnerMax;
                bChanged = true;
            }

            // The int copy is clamped before Value2 is assigned. For example, with InnerMax 100,
            // Value2 98 and LargeChange 5, PageDown stores 100.
            if (bChanged)
            {
                curPos	 = Math.Max(InnerMin, curPos);
                curPos   = Math.Min(InnerMax, curPos);
                Value2	 = curPos;
            }

            Invalidate();
            SendScrollEvent();
        }

        /// <summary>
        /// Each wheel event moves handle 2 by a fixed 10: up the value for a negative Delta (wheel
        /// turned toward the user) and down otherwise, regardless of Delta's size or SmallChange.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int curPos = Value2;

            if (e.Delta < 0)
            {
                curPos	  += 10;
            }
            else
            {
                curPos    -= 10;
            }

            curPos    = Math.Max(curPos, InnerMin);
            curPos    = Math.Min(curPos, InnerMax);
            Value2    = curPos;

            Invalidate();
            SendScrollEvent();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
        }


        /// <summary>
        /// get/set value of track bar.
        /// </summary>
		[Category("Behavior")]
        [System.ComponentModel.Browsable(true)]
        public int InnerMin
        {
            get { return m_InnerMin1; }
            set 
            { 
                // Only repaints, because handle 2's step is derived from the handle pixels each
                // time it is used.
                m_InnerMin1 = value; 
                Invalidate();
            }
        }

        /// <summary>
        /// get/set value of track bar.
        /// </summary>
		[Category("Behavior")]
        [System.ComponentModel.Browsable(true)]
        public int InnerMax
        {
            get { return m_InnerMax1; }
            set { m_InnerMax1 = value; Invalidate();}
        }



        /// <summary>
        /// get/set value of track bar.
        /// </summary>
		[Category("Behavior")]
        [System.ComponentModel.Browsable(true)]
        public int OuterMin1
        {
            get { return m_OuterMin1; }
            set 
            { 
                m_OuterMin1 = value;
                // Handle 1's pixels-per-unit must be refreshed before the repaint that depends on
                // it.
                CalcStepSizeForValue_1();
                Invalidate(); 
            }
        }

        /// <summary>
        /// get/set value of track bar.
        /// </summary>
		[Category("Behavior")]
        [System.ComponentModel.Browsable(true)]
        public int OuterMax1
        {
            get { return m_OuterMax1; }
            set 
            { 
                m_OuterMax1 = value;
                CalcStepSizeForValue_1();
                Invalidate();
            }
        }

        /// <summary>
        /// get/set value of track bar.
        /// </summary>
		[Category("Behavior")]
        [System.ComponentModel.Browsable(true)]
        public int OuterMin2
        {
            get { return m_OuterMin2; }
            set 
            { 
                m_OuterMin2 = value;
                // Handle 3's step has to be recomputed from the new bounds before repainting.
                CalcStepSizeForValue_3();
                Invalidate(); 
            }
        }

        /// <summary>
        /// get/set value of track bar.
        /// </summary>
		[Category("Behavior")]
        [System.ComponentModel.Browsable(true)]
        public int OuterMax2
        {
            get { return m_OuterMax2; }
            set 
            { 
                m_OuterMax2 = value;
                CalcStepSizeForValue_3();
                Invalidate();
            }
        }
    }
}
