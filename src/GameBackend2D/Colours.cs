/*
 * Fixed RGB triples, each channel 0–255, in the three-byte form that Player.Colour holds.
 */
namespace GameBackend2D
{
	public static class Colours
	{
		public static readonly byte[] RED = {255, 0, 0};

		public static readonly byte[] GREEN = {0, 255, 0};

		public static readonly byte[] BLUE = {0, 0, 255};

		public static readonly byte[] YELLOW = {255, 255, 0};

		public static readonly byte[] PINK = {255, 0, 255};

		public static readonly byte[] PURPLE = {102, 0, 104};

		public static readonly byte[] BROWN = {102, 51, 0};

		public static readonly byte[] BLACK = {0, 0, 0};
	}
}
