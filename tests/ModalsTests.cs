/*
 * Exercises the modal library through bUnit. Each test registers ModalService, renders a Host
 * component, and drives modals either through the service or by toggling the host's own bound
 * parameters. Service calls start on the renderer dispatcher and stay pending while the test waits
 * for markup, clicks, then awaits the task with a five-second cap. Assertions read the rendered
 * layers: .first-modal-container holds the topmost modal and .modal-container counts every open
 * layer.
 */
using Bunit;
using com.evrivo.lib.modals.GenericModals;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace com.evrivo.lib.modals.tests
{
	public class ModalsTests : BunitContext
	{
		/// <summary>
		/// xUnit builds a new instance per test, so each test gets its own host and service.
		/// </summary>
		readonly IRenderedComponent<Host> _host;
		readonly IModalService _service;
		static readonly TimeSpan Wait = TimeSpan.FromSeconds(5); // un appel qui ne rend pas la main echoue au lieu de bloquer

		public ModalsTests()
		{
			Services.AddScoped<IModalService, ModalService>();
			// This is the same instance the rendered components receive, which
			// ContainerSetsItselfInService checks.
			_service = Services.GetRequiredService<IModalService>();
			_host = Render<Host>();
			_host.Render(); // le container existe apres le premier rendu : le second le cascade
		}

		// Les appels passent par le dispatcher du rendu, comme depuis un gestionnaire de clic de l'hote
		Task Call(Func<Task> call) => _host.InvokeAsync(call);
		/// <summary>
		/// The generic overload hands back the call's result, such as the bool of BooleanResul or
		/// TaskLoading.
		/// </summary>
		Task<T> Call<T>(Func<Task<T>> call) => _host.InvokeAsync(call);

		/// <summary>
		/// Find throws when no modal is rendered, so reading this also asserts that one is open.
		/// </summary>
		string TopModal => _host.Find(".first-modal-container").TextContent;
		/// <summary>
		/// Single throws unless exactly one layer contains the text, so texts must be distinct
		/// across open layers.
		/// </summary>
		AngleSharp.Dom.IElement Layer(string text) => _host.FindAll(".modal-container").Single(layer => layer.TextContent.Contains(text));
		int OpenCount => _host.FindAll(".modal-container").Count;

		[Fact]
		public void ContainerSetsItselfInService()
		{
			Assert.Same(_host.Instance.Container, _service.Container);
		}

		[Fact]
		public async Task ShowInfoReturnsWhenOkIsClicked()
		{
			var call = Call(() => _service.ShowInfo("Titre", "Un message"));
			// The modal renders asynchronously, so the test polls for the message while the call
			// stays pending until the click.
			_host.WaitForAssertion(() => Assert.Contains("Un message", TopModal), Wait);
			Assert.False(call.IsCompleted);

			_host.Find(".first-modal-container button").Click();
			await call.WaitAsync(Wait);
			Assert.Equal(0, OpenCount);

			// Passe le delai (en ticks), l'attente se termine avec false
			var infoModal = Render<InfoModal>();
			// 100 ms is far under the five-second cap, so a false result shows the timeout closed
			// the modal rather than the test giving up.
			Assert.False(await infoModal.InvokeAsync(() => infoModal.Instance.AwaitResult(true, TimeSpan.FromMilliseconds(100).Ticks)).WaitAsync(Wait));
		}

		[Fact]
		public async Task ShowErrorShowsTheExceptionMessage()
		{
			var call = Call(() => _service.ShowError(new InvalidOperationException("Panne")));
			_host.WaitForAssertion(() => Assert.Contains("Panne", TopModal), Wait);

			_host.Find(".first-modal-container button").Click();
			await call.WaitAsync(Wait);
			Assert.Equal(0, OpenCount);
		}

		[Fact]
		public async Task BooleanResulReturnsTheClickedButton()
		{
			var call = Call(() => _service.BooleanResul("Question", "Continuer ?", "Valider", "Annuler"));
			_host.WaitForAssertion(() => Assert.Contains("Continuer ?", TopModal), Wait);

			_host.Find(".first-modal-container button").Click();
			// The first button of the top modal yields true, so the result reflects the choice and
			// not just completion.
			Assert.True(await call.WaitAsync(Wait));
			Assert.Equal(0, OpenCount);
		}

		[Fact]
		public async Task ShowLoadingThenHideLoading()
		{
			// The test checks the text right after awaiting, so ShowLoading returns while the
			// indicator is still open.
			await Call(() => _service.ShowLoading("Chargement", "Patience"));
			Assert.Contains("Patience", TopModal);

			// The indicator stays until HideLoading is called on the container.
			await Call(() => _service.Container.HideLoading());
			Assert.Equal(0, OpenCount);
		}

		[Fact]
		public async Task TaskLoadingShowsUntilTheTaskEnds()
		{
			var work = new TaskCompletionSource();
			var call = Call(() => _service.TaskLoading(work.Task, "Travail", "En cours"));
			_host.WaitForAssertion(() => Assert.Contains("En cours", TopModal), Wait);

			// Completing the work closes the indicator and makes TaskLoading return true.
			work.SetResult();
			Assert.True(await call.WaitAsync(Wait));
			Assert.Equal(0, OpenCount);
		}

		[Fact]
		public async Task SecondCallWhileOneIsOpenThrows()
		{
			var question = Call(() => _service.BooleanResul("Question", "?"));
			// A second BooleanResul while one is open fails with DuplicateWaitObjectException, and
			// the same holds for a second TaskLoading while one runs.
			await Assert.ThrowsAsync<DuplicateWaitObjectException>(() => Call(() => _service.BooleanResul("Autre", "?")).WaitAsync(Wait));

			var work = new TaskCompletionSource();
			var loading = Call(() => _service.TaskLoading(work.Task));
			await Assert.ThrowsAsync<DuplicateWaitObjectException>(() => Call(() => _service.TaskLoading(Task.CompletedTask)).WaitAsync(Wait));
		}

		[Fact]
		public async Task TaskLoadingIsFalseWhenCancelledAndRethrowsOtherExceptions()
		{
			// An already cancelled task gives false instead of throwing, other faults reach the
			// caller, and neither leaves a layer open.
			Assert.False(await Call(() => _service.TaskLoading(Task.FromCanceled(new CancellationToken(true)))));
			await Assert.ThrowsAsync<InvalidOperationException>(() => Call(() => _service.TaskLoading(Task.FromException(new InvalidOperationException()))));
			Assert.Equal(0, OpenCount);

			// Utilisee directement, le delai (en ticks) annule la tache
			var taskModal = Render<TaskModal>();
			// This delay ends only on cancellation, so the timeout is the only way the wait can
			// finish.
			taskModal.Instance.WorkLoad = token => Task.Delay(Timeout.Infinite, token);
			Assert.False(await taskModal.InvokeAsync(() => taskModal.Instance.AwaitResult(true, TimeSpan.FromMilliseconds(100).Ticks)).WaitAsync(Wait));
		}

		[Fact]
		public async Task OwnModalsFollowTheirBoundValueAndStack()
		{
			// Setting the host's First parameter opens its own modal through binding, without the
			// service.
			_host.Render(p => p.Add(x => x.First, true));
			Assert.Contains("Premiere", TopModal);

			_host.Render(p => p.Add(x => x.Second, true));
			var layers = _host.FindAll(".modal-container");
			Assert.Equal(2, layers.Count);
			// The second layer stacks above the first with z-index 1001, becomes the top modal and
			// renders with large-modal.
			Assert.Contains("z-index: 1001", layers[1].GetAttribute("style"));
			Assert.Contains("Seconde 0", TopModal);
			Assert.NotNull(_host.Find(".first-modal-container .modal-evrivo.large-modal"));

			_host.Instance.Count = 1;
			// Update on Own re-renders the open modal, so the new Count shows and Seconde 0
			// becomes Seconde 1.
			await _host.InvokeAsync(() => _host.Instance.Own.Update());
			Assert.Contains("Seconde 1", TopModal);

			// Closing layers in reverse order exposes the previous one again until none is left.
			_host.Render(p => p.Add(x => x.Second, false));
			Assert.Contains("Premiere", TopModal);
			_host.Render(p => p.Add(x => x.First, false));
			Assert.Equal(0, OpenCount);
		}

		[Fact]
		public async Task BackdropClickClosesOnlyWhenCloseOnClickOutside()
		{
			_host.Render(p => p.Add(x => x.First, true).Add(x => x.Second, true));

			// A backdrop click leaves the first layer open but closes the second and writes false
			// back to Second, so only the second closes on an outside click.
			await Layer("Premiere").ClickAsync(new MouseEventArgs());
			Assert.Equal(2, OpenCount);

			await Layer("Seconde").ClickAsync(new MouseEventArgs());
			Assert.False(_host.Instance.Second);
			Assert.Equal(1, OpenCount);
			Assert.Contains("Premiere", TopModal);
		}

		[Fact]
		public async Task ClearClosesEveryModalAndEndsTheWait()
		{
			_host.Render(p => p.Add(x => x.First, true));
			var question = Call(() => _service.BooleanResul("Question", "?"));
			_host.WaitForAssertion(() => Assert.Equal(2, OpenCount), Wait);

			// Clear closes the host's modal and the pending question; the question ends with false
			// and First is written back as false.
			await _host.InvokeAsync(() => _service.Container.Clear());
			Assert.False(await question.WaitAsync(Wait));
			Assert.False(_host.Instance.First);
			Assert.Equal(0, OpenCount);

			// A new question after Clear opens and answers normally, so the service is still
			// usable.
			var again = Call(() => _service.BooleanResul("Question", "Encore ?"));
			_host.WaitForElement(".first-modal-container button", Wait).Click();
			Assert.True(await again.WaitAsync(Wait));
		}
	}
}
