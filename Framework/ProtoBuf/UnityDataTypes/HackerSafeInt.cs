namespace ProtoBuf.UnityDataTypes
{
	/// <summary>
	/// An int kept in two masked parts with a checksum over them, so a saved value is not stored
	/// as a plain int.
	/// </summary>
	public class HackerSafeInt
	{
		private const int Mask1 = 0x3A5C96E1;
		private const int Mask2 = 0x5C3AE196;

		public int i1;
		public int i2;
		public int checksum;

		public HackerSafeInt()
		{
		}

		public HackerSafeInt(int value)
		{
			i1 = value ^ Mask1;
			i2 = value ^ Mask2;
			checksum = unchecked(i1 * 31 + i2);
		}
	}
}
