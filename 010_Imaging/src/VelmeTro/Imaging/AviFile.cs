/*
 * Declares a type with a private constructor that can suppress its own finalization.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace VelmeTro.Imaging
{
	public class AviFile
	{
		private AviFile() {}

		public void ReleaseResources()
		{
			GC.SuppressFinalize(this);
		}
	}
}
