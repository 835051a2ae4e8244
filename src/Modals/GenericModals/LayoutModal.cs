/*
 * Lays out a modal from three fragments (header, body, footer), each with its own CSS class,
 * around a BaseModal held in _baseModal. Update redraws this component, yields briefly, then asks
 * that BaseModal to redraw itself and its container, so _baseModal must be assigned before Update
 * runs.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;

namespace com.evrivo.lib.modals.GenericModals
{
	public partial class LayoutModal : ComponentBase
	{
		[Parameter]
		public bool CloseOnClickOutside { get; set; }

		[Parameter]
		public RenderFragment Header { get; set; }
		[Parameter]
		public string HeaderClass { get; set; } = "header-modal";

		[Parameter]
		public RenderFragment Body { get; set; }
		[Parameter]
		public string BodyClass { get; set; } = "body-modal";

		[Parameter]
		public RenderFragment Footer { get; set; }
		[Parameter]
		public string FooterClass { get; set; } = "footer-modal";

		[Parameter]
		public bool IsShown { get; set; }

		public bool BoundIsShown
		{
			get => IsShown;
			// The setter stores nothing; it only raises IsShownChanged, so IsShown changes only
			// when the parent passes the new value back.
			set => IsShownChanged.InvokeAsync(value);
		}
		[Parameter]
		public EventCallback<bool> IsShownChanged { get; set; }

		[Parameter]
		public string Class { get; set; } = "medium-modal";

		BaseModal _baseModal;

		public async Task Update()
		{
			StateHasChanged();
			await Task.Delay(1);
			await _baseModal.Update();
		}
	}
}
