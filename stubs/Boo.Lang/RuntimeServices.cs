// Stand-in for Boo's runtime (Boo.Lang): the two helpers that the scripts call, each giving the value's truth.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool ToBool (object value) => Convert.ToBoolean (value);
		public static bool UnboxBoolean (object value) => Convert.ToBoolean (value);
	}
}
