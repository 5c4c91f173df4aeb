using System;
using UnityEngine.Profiling;

namespace CS.Essentials
{
	public static class TordeRelProfiling
	{
		/// <summary>
		/// A profiler sample of that name until the scope is disposed.
		/// </summary>
		public static IDisposable Profile(string name)
		{
			Profiler.BeginSample(name);
			return new Scope();
		}

		private sealed class Scope : IDisposable
		{
			public void Dispose()
			{
				Profiler.EndSample();
			}
		}
	}
}
