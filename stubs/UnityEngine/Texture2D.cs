// Stand-in for UnityEngine.Texture2D (Unity 4 API): a blank 1x1 image; EncodeToPNG gives the bytes of that image as a PNG file.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		static readonly byte[] blankPng =
		{
			137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 1, 0, 0, 0, 1, 8, 6, 0, 0, 0, 31, 21, 196, 137,
			0, 0, 0, 11, 73, 68, 65, 84, 120, 156, 99, 96, 0, 2, 0, 0, 5, 0, 1, 122, 94, 171, 63, 0, 0, 0, 0, 73, 69, 78, 68, 174, 66, 96, 130
		};

		internal Texture2D()
		{
		}

		public int width
		{
			get { return 1; }
		}

		public int height
		{
			get { return 1; }
		}

		public byte[] EncodeToPNG()
		{
			return (byte[])blankPng.Clone();
		}
	}
}
