/*
 * Grid coordinate whose constructor takes the row then the column, storing the row as Y and the
 * column as X. Equality compares both coordinates, and the hash combines X then Y using 17 and 23.
 */
using System;

namespace GameBackend2D
{
	public struct Pos
	{
		int _x;
		int _y;

		public Pos(int r, int c)
		{
			_y = r;
			_x = c;
		}

		public int X
		{
			get => _x;
			set => _x = value;
		}

		public int Y
		{
			get => _y;
			set => _y = value;
		}

		public static bool operator ==(Pos obj1, Pos obj2)
		{
			return ((obj1.X == obj2.X) && (obj1.Y == obj2.Y));
		}


		public static bool operator !=(Pos obj1, Pos obj2)
		{
			return ((obj1.X != obj2.X) || (obj1.Y != obj2.Y));
		}

		public override bool Equals(Object obj)
		{
			Pos other = (Pos) obj;
			return ((this.X == other.X) && (this.Y == other.Y));
		}

		public override int GetHashCode()
		{
			int hash = 17;
			hash = hash * 23 + this.X.GetHashCode();
			hash = hash * 23 + this.Y.GetHashCode();
			return hash;
		}
	}
}
