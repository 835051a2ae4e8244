/*
 * Provides the show-and-wait cycle shared by click-to-close modals. AwaitResult shows the modal
 * through the bound IsShown value and awaits a completion source. That source is completed by
 * SetResult, by any closing through BoundIsShown, or by the timeout. A closing ends a pending wait
 * with false unless a result was set first.
 */
using com.evrivo.lib.modals.Interfaces;
using Microsoft.AspNetCore.Components;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace com.evrivo.lib.modals.GenericModals
{
	/// <summary>
	/// Base commune des modales qui attendent un clic (InfoModal, ErrorModal, BooleanResultModal)
	/// </summary>
	public abstract class ResultModal : ComponentBase, IResultModal<bool>
	{
		[Parameter]
		public bool IsShown { get; set; }
		public bool BoundIsShown
		{
			get => IsShown;
			set
			{
				if (!value)
					_result.TrySetResult(false); // Fermee autrement (Clear...) : l'attente se termine avec false

				IsShownChanged.InvokeAsync(value);
			}
		}
		[Parameter]
		public EventCallback<bool> IsShownChanged { get; set; }

		[Parameter]
		public string Title { get; set; }

		[Parameter]
		public string Message { get; set; }

		[Parameter]
		public string Class { get; set; } = "small-modal";

		/// <summary>
		/// ResetResult replaces this before each forced showing, so a finished wait is not returned
		/// again; continuations run asynchronously, outside the setter or click handler that
		/// completes it.
		/// </summary>
		TaskCompletionSource<bool> _result = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

		#region IResult
		public bool ResultAvailable => _result.Task.IsCompleted;
		public bool Result => ResultAvailable && _result.Task.Result;

		public async Task<bool> AwaitResult(bool forceShow = true, long Timeout = TimeSpan.TicksPerHour)
		{
			// With forceShow false and the modal hidden, an already completed earlier result comes
			// back at once.
			if (!BoundIsShown && forceShow)
			{
				await ResetResult();
				BoundIsShown = true;
			}

			// The default is one hour; 100 ms is 1,000,000 ticks. Disposing the source once the
			// result arrives stops a late timeout from closing a following showing.
			using var timeout = new CancellationTokenSource(TimeSpan.FromTicks(Timeout)); // Passe le delai, la modale se ferme avec false
			timeout.Token.Register(() => InvokeAsync(() => BoundIsShown = false));
			return await _result.Task;
		}

		public Task ResetResult()
		{
			_result = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
			return Task.CompletedTask;
		}
		#endregion

		protected void SetResult(bool result)
		{
			// The result is set before closing, so the false that BoundIsShown tries to set is
			// ignored.
			_result.TrySetResult(result);
			BoundIsShown = false;
		}
	}
}
