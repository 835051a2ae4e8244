/*
 * Adds configurable labels, defaulting to Oui and Non, for the two buttons of a yes/no result
 * modal.
 */
using Microsoft.AspNetCore.Components;

namespace com.evrivo.lib.modals.GenericModals
{
	public partial class BooleanResultModal : ResultModal
	{
		[Parameter]
		public string TrueBtnText { get; set; } = "Oui";

		[Parameter]
		public string FalseBtnText { get; set; } = "Non";
	}
}
