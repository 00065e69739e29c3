/*
 * Player value holding an id, a name, a three-byte RGB colour and a human flag. The constructor
 * always allocates its own array, black by default, and copies the given colour only when it has
 * exactly three bytes.
 */
using System;
using System.Linq;

namespace GameBackend2D
{
	[Serializable]
	public struct Player
	{
		public Player(int id, string name, byte[] colour, bool isHuman)
		{
			this = new Player();
			Id = id;
			Name = name;
			Colour = new byte[3];

			//Initialize to default
			Colour[0] = 0;
			Colour[1] = 0;
			Colour[2] = 0;

			if (colour != null && colour.Count() == 3)
			{
				colour.CopyTo(this.Colour, 0);
			}

			IsHuman = isHuman;
		}

		public int Id { get; set; }

		public String Name { get; set; }

		public byte[] Colour { get; set; }

		public bool IsHuman { get; set; }
	}
}
