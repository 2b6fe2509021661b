/*
 * Two property kinds, Array and String; the default value 0 matches no member.
 */
using System;

namespace RALTAZA.Advantage
{
		public enum PropertyType : int
		{
			Array  = 1,
			String = 2
		}
}
