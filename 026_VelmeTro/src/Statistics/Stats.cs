/*
 * Computes descriptive statistics over an array of doubles passed to Values. Values keeps the
 * caller's array itself, so the sorting done by FindCumDist, Median and Mode reorders the caller's
 * data. Calculate fills the min, max, total, mean, population standard deviation, coefficient of
 * variation, skewness and geometric mean that the properties return, and they read 0 until it
 * runs. CumValue reads percentiles from the array by position, so it expects the ascending order
 * FindCumDist produces. Median and Mode sort the array themselves before reading it.
 */
#define TRACE

using System;
using VelmeTro.Framework.Diagnostics;

namespace Statistics
{
	public class Stats
	{
		private double[] m_arrValues;
		private double m_dMean;
		private double m_dMin;
		private double m_dMax;
		private double m_dTotal;
		private int m_nNumValues;
		private double m_dStdDev;
		private double m_dSkew;
		private double m_dGeomMean;
		private double m_dCoeffVar;

		public Stats()
		{
			m_arrValues = null;
			m_dMean = 0.0;
			m_dMin = 0.0;
			m_dMax = 0.0;
			m_dTotal = 0.0;
			m_nNumValues = 0;
			m_dStdDev = 0.0;
			m_dSkew = 0.0;
			m_dGeomMean = 0.0;
			m_dCoeffVar = 0.0;
		}

		/// <summary>
		/// Requires at least one value, because the first element seeds min and max and an empty
		/// array throws at index 0.
		/// </summary>
		public void Calculate()
		{
			double Value;
			double SumSqr = 0.0;
			double AvgSqr;
			double SqrAvg;
			int i;

			m_dMin = m_arrValues[0];
			m_dMax = m_arrValues[0];
			m_dTotal = 0.0;
			m_dStdDev = 0.0;

			for (i=0; i < m_arrValues.Length; i++)
			{
				Value = m_arrValues[i];

				if (Value < m_dMin)
					m_dMin = Value;
				if (Value > m_dMax)
					m_dMax = Value;

				m_dTotal += Value;
				SumSqr += (Value * Value);
			}

			m_nNumValues = m_arrValues.Length;

			if (m_nNumValues > 0)
				m_dMean = m_dTotal/m_nNumValues;          // Calculate the Mean
	
			if (m_nNumValues > 0)
			{
				// Variance is the mean of the squares minus the square of the mean, dividing by n.
				// For values 2 and 4 this is 20/2 − 36/4 = 1, so StdDev is 1. A result at or below
				// 0 leaves StdDev at 0.
				AvgSqr = SumSqr/m_nNumValues;
				SqrAvg = (m_dTotal*m_dTotal)/(m_nNumValues * m_nNumValues);
				AvgSqr -= SqrAvg;
				if (AvgSqr > 0)
					m_dStdDev = Math.Sqrt(AvgSqr);   // Calculate the StdDev
			}

			// Coefficient of variation in percent; a mean of zero or less gives the marker −1
			// instead.
			if (m_dMean > 0.0)
				m_dCoeffVar = 100*m_dStdDev/m_dMean;          // Calculate the CoeffVar
			else
				m_dCoeffVar = - 1.0;
                                                
			// −999 marks skewness as undefined when there are fewer than three values or no
			// spread, cases that would divide by zero below.
			if ((m_nNumValues < 3) || (m_dStdDev == 0))      // Calculate the Skewness
				m_dSkew = -999;
			else
			{
				SumSqr = 0.0;

				for (i=0; i < m_nNumValues; i++)
					SumSqr += Math.Pow((m_arrValues[i] - m_dMean)/m_dStdDev, 3);
		
				m_dSkew = SumSqr * m_nNumValues/((m_nNumValues - 1)*(m_nNumValues - 2));
			}
		
			SumSqr = 1; // Calculate the GeomMean
			i = 0;
	
			// Multiplies all values and takes the 1/n root; after the loop i equals the count. A
			// zero product yields 0.
			while (i < m_nNumValues)
			{
				SumSqr *= m_arrValues[i];
				i++;
			}

			if (SumSqr != 0.0)
				m_dGeomMean = Math.Pow(SumSqr, 1.0/(double)i); 

			else
				m_dGeomMean = 0.0;

		}

		public double StdDev
		{
			get { return m_dStdDev; }
		}

		public double Minimum
		{
			get { return m_dMin; }
		}

		public double Maximum
		{
			get { return m_dMax; }
		}

		public double CoeffVar
		{
			get { return m_dCoeffVar; }
		}

		public double Mean
		{
			get { return m_dMean; }
		}

		public double GeomMean
		{
			get { return m_dGeomMean; }
		}

		public double Skewness
		{
			get { return m_dSkew; }
		}

		/// <summary>
		/// Sorts ascending in place by comparing each position with every later one. It returns −1
		/// without sorting when there are fewer than two values, else 0.
		/// </summary>
		public int FindCumDist()
		{
			int i, j;
			int nCount = m_arrValues.Length;
			double Exchange;
			int nRet = 0;
	
			if (nCount > 1)
			{
				for (i=0; i < nCount-1; i++)
				{
					for (j=i+1; j < nCount; j++)
					{
						Exchange = m_arrValues[i];
						if (m_arrValues[i] > m_arrValues[j])
						{
							Exchange = m_arrValues[i];
							m_arrValues[i] = m_arrValues[j];
							m_arrValues[j] = Exchange;
						}
					}
				}

			}
			else
				nRet = - 1;
   
			return(nRet);
		}

		/// <summary>
		/// Interpolates using the first decimal of the scaled position, and percentages outside
		/// 0.001–100 return −1. For 20 values at 37%, the position is 7.4, giving arr[6] + 4/10 ×
		/// (arr[7] − arr[6]).
		/// </summary>
		public double CumValue(double dPercent)
		{
			double PercentExactVal;
			int  PercentExactInt = 0, PercentDecimal;
			double dRet = - 1.0;

			if ((dPercent < 0.001) || (dPercent > 100.0))
				return - 1.0;

			PercentExactVal = m_arrValues.Length*dPercent;
			PercentExactVal = PercentExactVal/100.0;

			PercentExactVal *= 10.0;
			PercentExactInt = (int)PercentExactVal;
			PercentDecimal = PercentExactInt % 10;
			PercentExactInt /= 10;

			if ((PercentExactInt > 0) && (PercentExactVal > 0.0))
				dRet = m_arrValues[PercentExactInt - 1];
			else
				dRet = m_arrValues[0];

			if ((PercentDecimal > 0) && (PercentExactVal > 0.0))
			{
				PercentExactVal = ((m_arrValues[PercentExactInt] - dRet) * PercentDecimal)/10;
				dRet = dRet + PercentExactVal;
			}

			return dRet;
		}

		public void Values(double[] myArray)
		{
			m_arrValues = myArray;
		}

		/// <summary>
		/// Uses the mean, StdDev and count from the last Calculate; 1.96 gives the normal 95%
		/// interval.
		/// </summary>
		public void ConfidenceInterval(ref double dLowerLimit, ref double dUpperLimit)
		{
			// 1.96*standard dev/square root of number of points
			dLowerLimit = m_dMean - 1.96*(m_dStdDev/Math.Sqrt((double)m_nNumValues));
			dUpperLimit = m_dMean + 1.96*(m_dStdDev/Math.Sqrt((double)m_nNumValues));

		}

		public double StandardError
		{
			get
			{
				double dStdError = -1.0;
				// −1 means Calculate has counted no values.
				if (m_nNumValues > 0)
				{
					// standard deviation/square root of number of points
					dStdError = m_dStdDev/Math.Sqrt((double)m_nNumValues);
				}
				return dStdError;
			}
		}

		public double Median()
		{
			// median is the middle value after sorting in increasing order (with odd number)
			// and average of middle two values (with even number)
			double dMedian = 0.0;
			if (m_arrValues.Length == 1)
			{
				dMedian = m_arrValues[0];
			}
			else
			{
				bool bSwapped;
				// Bubble passes repeat until one makes no swap. For example, sorted 1,3,5,7 gives
				// (3+5)/2 = 4.
				do
				{
					bSwapped = false;
		
					for (int count = 0; count < m_arrValues.Length-1; count++)
					{
						if (m_arrValues[count] > m_arrValues[count+1]) 
						{
							// Swap 'em
							double dValue = m_arrValues[count+1];
							m_arrValues[count+1] = m_arrValues[count];
							m_arrValues[count] = dValue;
							bSwapped = true;
						}
					}
				} while (bSwapped);

				if ((m_arrValues.Length % 2 == 0))
				{
					int nMiddle = m_arrValues.Length/2;// middle of two numbers
					dMedian = (m_arrValues[nMiddle-1] + m_arrValues[nMiddle])/2;
				}
				else
				{
					dMedian = m_arrValues[m_arrValues.Length/2];
				} 

			}
			return dMedian;
		}

		public double Total
		{
			get { return m_dTotal; }
		}

		/// <summary>
		/// Fills dModes with every value sharing the longest run and returns how many; dModes must
		/// be long enough. Any exception is traced and 0 returned.
		/// </summary>
		public int Mode(ref double[] dModes)
		{
			// mode is the value that appears most frequently within the data
			// there might be two or more such values in a data set, or no such value at all
			int nCount = 0;
			try
			{
				if (m_arrValues.Length == 1)
				{
					dModes[0] = m_arrValues[0];
					nCount = 1;
				}
				else 
				{
					bool bSwapped;
					do
					{
						bSwapped = false;
						for (int i= 0; i < m_arrValues.Length-1; i++)
						{
							if (m_arrValues[i] > m_arrValues[i+1]) 
							{
								// Swap 'em
								double dValue = m_arrValues[i+1];
								m_arrValues[i+1] = m_arrValues[i];
								m_arrValues[i] = dValue;
								bSwapped = true;
							}
						}
					}
					while (bSwapped);

					int nModes = 0;
					int maxCount = 0;
					int count = 1;
					int index = 0;
			
					// A longer run of equal neighbours restarts the list, and an equal-length run
					// appends. For example, 1,1,2,2,3 yields modes 1 and 2 and returns 2, while
					// all-distinct data makes every value a mode.
					for(int k = 0; k < m_arrValues.Length; k++)
					{
						if((k < m_arrValues.Length-1) && (m_arrValues[k] == m_arrValues[k+1]))
						{
							count++;
						}
						else
						{
							if(count > maxCount)
							{
								maxCount = count;	
								nModes = 1;
								dModes[0] = m_arrValues[k];
								index = 1;
							}
							else if (count == maxCount)
							{
								nModes++;
								dModes[index] = m_arrValues[k];
								index++;
							}
							count = 1;
						}
					}

					nCount = nModes;
				}
			}
			catch (Exception ex)
			{
				IxleNor.Trace(true, "Error calculating mode: \n" + ex.Message, new object[0]);
			}
			return nCount;
		}
	}
}
