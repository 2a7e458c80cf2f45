// Stand-in for Managed DirectX 1.1 (Microsoft.DirectX): the math types and the base exception that part 019's
// display engine uses. Matrix and the vectors do the real Direct3D math (row vectors, v' = v * M).
using System;

namespace Microsoft.DirectX
{
	public class DirectXException : Exception
	{
		public DirectXException() { }
		public DirectXException(string message) : base(message) { }
	}

	public struct Vector2
	{
		public float X, Y;
		public Vector2(float x, float y) { X = x; Y = y; }
	}

	public struct Vector4
	{
		public float X, Y, Z, W;
		public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
	}

	public struct Vector3
	{
		public float X, Y, Z;
		public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

		/// <summary>Transforms this point by m and projects it back into w = 1.</summary>
		public void TransformCoordinate(Matrix m)
		{
			float x = X * m.M11 + Y * m.M21 + Z * m.M31 + m.M41;
			float y = X * m.M12 + Y * m.M22 + Z * m.M32 + m.M42;
			float z = X * m.M13 + Y * m.M23 + Z * m.M33 + m.M43;
			float w = X * m.M14 + Y * m.M24 + Z * m.M34 + m.M44;
			X = x / w; Y = y / w; Z = z / w;
		}
	}

	public struct Matrix
	{
		public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

		public static Matrix Identity
		{
			get { Matrix m = new Matrix(); m.M11 = m.M22 = m.M33 = m.M44 = 1f; return m; }
		}

		public static Matrix Translation(float x, float y, float z)
		{
			Matrix m = Identity; m.M41 = x; m.M42 = y; m.M43 = z; return m;
		}

		public static Matrix Scaling(float x, float y, float z)
		{
			Matrix m = Identity; m.M11 = x; m.M22 = y; m.M33 = z; return m;
		}

		public static Matrix Multiply(Matrix a, Matrix b)
		{
			float[,] x = a.ToArray(), y = b.ToArray(), r = new float[4, 4];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++)
						r[i, j] += x[i, k] * y[k, j];
			return FromArray(r);
		}

		public static Matrix operator *(Matrix a, Matrix b) { return Multiply(a, b); }

		/// <summary>Gauss-Jordan inverse with partial pivoting.</summary>
		public static Matrix Invert(Matrix source)
		{
			float[,] a = source.ToArray(), inv = Identity.ToArray();
			for (int c = 0; c < 4; c++)
			{
				int p = c;
				for (int r = c + 1; r < 4; r++)
					if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
				for (int k = 0; k < 4; k++)
				{
					float t = a[c, k]; a[c, k] = a[p, k]; a[p, k] = t;
					t = inv[c, k]; inv[c, k] = inv[p, k]; inv[p, k] = t;
				}
				float d = a[c, c];
				for (int k = 0; k < 4; k++) { a[c, k] /= d; inv[c, k] /= d; }
				for (int r = 0; r < 4; r++)
				{
					if (r == c) continue;
					float f = a[r, c];
					for (int k = 0; k < 4; k++) { a[r, k] -= f * a[c, k]; inv[r, k] -= f * inv[c, k]; }
				}
			}
			return FromArray(inv);
		}

		private float[,] ToArray()
		{
			return new float[,] { { M11, M12, M13, M14 }, { M21, M22, M23, M24 }, { M31, M32, M33, M34 }, { M41, M42, M43, M44 } };
		}

		private static Matrix FromArray(float[,] a)
		{
			return new Matrix
			{
				M11 = a[0, 0], M12 = a[0, 1], M13 = a[0, 2], M14 = a[0, 3],
				M21 = a[1, 0], M22 = a[1, 1], M23 = a[1, 2], M24 = a[1, 3],
				M31 = a[2, 0], M32 = a[2, 1], M33 = a[2, 2], M34 = a[2, 3],
				M41 = a[3, 0], M42 = a[3, 1], M43 = a[3, 2], M44 = a[3, 3]
			};
		}
	}
}
