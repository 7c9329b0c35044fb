/*
 * Lets callers through once per gap: TryEnter succeeds on the first call, then only after strictly
 * more than the gap has passed.
 */
using System;

namespace Shared
{
	public class TimedGate
	{
		DateTime m_Last;
		TimeSpan m_Gap;

		public TimedGate(TimeSpan gap)
		{
			m_Gap = gap;
		}

		public bool TryEnter()
		{
			DateTime now = DateTime.UtcNow;

			if (m_Last == default(DateTime) || now.Subtract(m_Last) > m_Gap)
			{
				m_Last = now;
				return true;
			}

			return false;
		}
	}

}
