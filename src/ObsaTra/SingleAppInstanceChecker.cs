using System.Threading;

namespace ObsaTra
{
	public static class SingleAppInstanceChecker
	{
		/// <summary>
		/// Named and created as owned in the static initializer. Only the first process gets
		/// ownership, and the static field keeps it held for the process lifetime.
		/// </summary>
		private static Mutex _mutex = new Mutex(true, "0d13ad74-026f-40c3-bdae-e178ddee8604");

		/// <summary>
		/// Attempts to acquire an exclusive mutex lock on behalf of the current application.
		/// If there is already another copy of this application running, then this will return false.
		/// </summary>
		/// <returns>True if a lock is acquired, otherwise false.</returns>
		public static bool IsNotRunning()
		{
			// A zero timeout returns at once. It is true in the owning process and false in a
			// later one.
			return _mutex.WaitOne(System.TimeSpan.Zero, true);
		}
	}
}
