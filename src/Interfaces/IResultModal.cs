using System;
using System.Threading.Tasks;

namespace com.evrivo.lib.modals.Interfaces
{
	/// <summary>
	/// Modale qui rend un resultat une fois fermee
	/// </summary>
	public interface IResultModal<T>
	{
		bool ResultAvailable { get; }
		T Result { get; }

		/// <summary>
		/// Timeout is in ticks; the default of one hour is 36,000,000,000 ticks.
		/// </summary>
		Task<T> AwaitResult(bool forceShow = true, long Timeout = TimeSpan.TicksPerHour);
		Task ResetResult();
	}
}
