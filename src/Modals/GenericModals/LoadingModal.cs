/*
 * Holds the parameters of a loading modal (title, detail text and size class) and a show flag
 * whose bound setter only reports changes through IsShownChanged.
 */
using Microsoft.AspNetCore.Components;

namespace com.evrivo.lib.modals.GenericModals
{
	public partial class LoadingModal : ComponentBase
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
	}
}
