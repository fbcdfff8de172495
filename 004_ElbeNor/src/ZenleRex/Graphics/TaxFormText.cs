namespace ZenleRex.Graphics
{
	/// <summary>Checks of the text entered in form fields.</summary>
	public static class TaxFormText
	{
		/// <summary>
		/// Luhn (mod 10) check of a nine-digit social insurance number: from the right, every second
		/// digit is doubled (less 9 when over 9) and the digit sum must end in 0.
		/// </summary>
		public static bool CheckMod10(int number)
		{
			int sum = 0;
			bool twice = false;
			for (int n = number; n > 0; n /= 10, twice = !twice)
			{
				int d = n % 10;
				if (twice)
				{
					d *= 2;
					if (d > 9)
						d -= 9;
				}
				sum += d;
			}
			return sum % 10 == 0;
		}
	}
}
