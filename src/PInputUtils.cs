using System;

namespace ZenroZa.UI.Input 
{
	public class PInputUtils 
	{
		private PInputUtils()
		{
		}
	
		public static bool ContainsString(
			string lookIn, string findThis, bool ignoreCase)
		{
			bool found = false;
			if (lookIn != null && findThis != null)
			{
				//	ignore empty strings in find.
				int slen = lookIn.Length;
				int flen = findThis.Length;
				// An empty search string never matches.
				if (flen > 0 && flen <= slen)
				{
					int endAt = (slen - flen);
					for (int i1 = 0; i1 <= endAt; i1++)
					{
						int i2 = 0;
						for (; i2 < flen; i2++)
						{
							char c1 = lookIn[i1 + i2];
							char c2 = findThis[i2];
							if (ignoreCase)
							{
								c1 = Char.ToLower(c1);
								c2 = Char.ToLower(c2);
							}
							if (c1 != c2)
								break;
						}
						if (i2 == flen)
						{
							found = true;
							break;
						}
					}
				}
			}
			return found;
		}
		
		public static bool StartsWith(string s1, string s2)
		{
			bool is_start_str = false;
			int len1 = (s1 == null ? 0 : s1.Length);
			int len2 = (s2 == null ? 0 : s2.Length);
			// An empty or null prefix gives false, not true.
			if (len1 > 0 && len2 > 0 && len1 >= len2) 
			{
				is_start_str = true;
				for (int i = 0; i < len2; i++) 
				{
					if (Char.ToLower(s1[i]) != Char.ToLower(s2[i])) 
					{
						is_start_str = false;
						break;
					}
				}
			}
			return is_start_str;
		}
	
		/// <remarks>True if both strings are null or empty.</remarks>
		public static bool StringsAreEqual(string s1, string s2)
		{
			bool is_eq = false;
			bool n1 = (s1 == null || s1.Length == 0);
			bool n2 = (s2 == null || s2.Length == 0);
			if (n1 && n2)
				is_eq = true;
			else if (!n1 && !n2)
			{
				int len1 = s1.Length;
				int len2 = s2.Length;
				if (len1 == len2) 
				{
					is_eq = true;
					for (int i = 0; i < len1; i++) 
					{
						if (Char.ToLower(s1[i]) != Char.ToLower(s2[i])) 
						{
							is_eq = false;
							break;
						}
					}
				}
			}
			return is_eq;
		}

		public static bool StringsAreEqual(string s1, string s2, int startIndex2)
		{
			bool is_eq = false;
			bool n1 = (s1 == null || s1.Length == 0);
			// A start index outside s2 counts as empty, so it equals only a null or empty s1.
			bool n2 = 
				(s2 == null || s2.Length == 0 || startIndex2 < 0 || startIndex2 >= s2.Length);
			if (n1 && n2)
				is_eq = true;
			else if (!n1 && !n2)
			{
				int lens1 = s1.Length;
				int lens2 = s2.Length - startIndex2;
				// s1 must fit in the rest of s2. It is matched as a case-insensitive prefix of s2
				// from startIndex2, not as the whole remainder.
				if (lens1 <= lens2)
				{
					is_eq = true;
					for (int i = 0; i < lens1; i++, startIndex2++) 
					{
						if (Char.ToLower(s1[i]) != Char.ToLower(s2[startIndex2])) 
						{
							is_eq = false;
							break;
						}
					}
				}
			}
			return is_eq;
		}

		public static double TextToDouble(string text) 
		{ 
			long wholeNr = 0, fractNr = 0; 
			
			int sgn = 1, fractCnt = 0; 
			int len = (text == null ? 0 : text.Length);
			for (int i = 0; i < len; i++) 
			{ 
				char ch = text[i]; 
				if (Char.IsDigit(ch)) { 
					int t = ch - '0'; 
					if (fractCnt == 0) 
						wholeNr = wholeNr * 10 + t; 
					else { 
						fractNr = fractNr * 10 + t; 
						fractCnt = fractCnt + 1; 
					} 
				} else if (ch == '.' && fractCnt == 0) 
					fractCnt = 1; 
				else if (ch == '-') 
					sgn = -1; 
			} 
			double result = wholeNr; 
			if (fractCnt > 0) 
			{ 
				if (fractNr > 0) {
					// fractCnt starts at 1 when the dot is read, so it is one more than the count
					// of fraction digits. Example: "-12.05" gives wholeNr 12, fractNr 5, fractCnt
					// 3, so 5 / 10^2 = 0.05 and the result is -12.05.
					result += fractNr / Math.Pow(10, fractCnt - 1); 
				}
			} 
			return result * sgn; 
		}
	
		public static int TextToInt(string text) 
		{ 
			int wholeNr = 0; 
			int sgn = 1; 
			int len = (text == null ? 0 : text.Length);
			for (int i = 0; i < len; i++) 
			{ 
				char ch = text[i]; 
				if (Char.IsDigit(ch)) 
					wholeNr = wholeNr * 10 + (ch - '0'); 
				else if (ch == '.') { 
					// Digits after the first dot are dropped, not rounded: "7.9" gives 7.
					break; 
				} 
				else if (ch == '-') 
					sgn = -1; 
			} 
			return wholeNr * sgn; 
		}
	}
}
