/*
 * Shows a modal while running a caller-supplied WorkLoad and reports whether it finished.
 * AwaitResult opens the modal when asked, runs WorkLoad once with a token that cancels after the
 * timeout, stores the outcome in Result and ResultAvailable, then hides the modal. Later calls
 * return the stored result until ResetResult clears it.
 */
using com.evrivo.lib.modals.Interfaces;
using Microsoft.AspNetCore.Components;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace com.evrivo.lib.modals.GenericModals
{
	public partial class TaskModal : ComponentBase, IResultModal<bool>, IDisposable
	{
		[Parameter]
		public bool IsShown { get; set; }
		public bool BoundIsShown
		{
			get => IsShown;
			set => IsShownChanged.InvokeAsync(value);
		}
		[Parameter]
		public EventCallback<bool> IsShownChanged { get; set; }

		[Parameter]
		public string Title { get; set; } = "Chargement";

		[Parameter]
		public string Detail { get; set; }

		[Parameter]
		public string Class { get; set; } = "small-modal";

		LayoutModal _layoutPopUp;

		async Task Update()
		{
			StateHasChanged();
			await Task.Delay(1);

			if(_layoutPopUp != null)
				await _layoutPopUp.Update();
		}

		#region IResult
		public bool ResultAvailable { get; internal set; }
		/// <summary>
		/// Retourne si la tache a été effectuée complètement
		/// </summary>
		public bool Result { get; internal set; }


		public delegate Task WorkLoadMethod(CancellationToken cancellationToken);
		public WorkLoadMethod WorkLoad { get; set; }

		public async Task<bool> AwaitResult(bool forceShow = true, long Timeout = TimeSpan.TicksPerHour)
		{
			if (WorkLoad == null)
				throw new ArgumentNullException(nameof(WorkLoad));

			if (!BoundIsShown && forceShow)
			{
				await ResetResult();
				BoundIsShown= true;
				await Update();
			}

			// A source that has already fired cannot be rearmed, so it is replaced before the new
			// timeout is set.
			if (_resultCancelation.IsCancellationRequested)
			{
				_resultCancelation.Dispose();
				_resultCancelation = new CancellationTokenSource();
			}
			// With the default of TimeSpan.TicksPerHour ticks, the timeout is one hour.
			_resultCancelation.CancelAfter(TimeSpan.FromTicks(Timeout)); // Timeout en ticks

			if (!ResultAvailable)
			{
				// A cancellation, such as the timeout, yields false without throwing; any other
				// exception also yields false but is rethrown.
				try
				{
					await WorkLoad(_resultCancelation.Token);
					Result = true;
				}
				catch (TaskCanceledException)
				{
					Result=false;
				}
				catch (Exception)
				{
					Result=false;
					throw;
				}
				finally
				{
					// This runs after success, cancellation and error alike, so the modal is
					// always hidden and the result marked available.
					ResultAvailable= true;
					BoundIsShown= false;
					await Update();
				}
			}
			return Result;
		}

		CancellationTokenSource _resultCancelation = new CancellationTokenSource();

		public async Task ResetResult()
		{
			Result = false;
			ResultAvailable = false;
			await Update();
		}
		#endregion

		public void Dispose()
		{
			_resultCancelation.Dispose();
		}
	}
}
