using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace com.evrivo.lib.modals.GenericModals
{
	public partial class BaseModal : ComponentBase
	{
		[Parameter]
		public RenderFragment ChildContent { get; set; }

		ModalContainer _modalContainer;
		[CascadingParameter(Name = "ModalContainer")]
		public ModalContainer Layout
		{
			get => _modalContainer;
			set
			{
				if (_modalContainer != value)
				{
					_modalContainer = value;
					// Re-sends the stored value (null counts as false) to the parent whenever the
					// container changes, so the two-way binding stays in sync.
					BoundIsShown = _isShown.GetValueOrDefault(); // On reset les valeurs
				}
			}
		}

		public int ZIndex
		{
			// Position in the container's list sets stacking: index 0 gives 1000, index 2 gives
			// 1002. With no container or when not listed, the result is 999.
			get => 1000 + ( _modalContainer?.Modals.IndexOf(this) ?? -1);
		}

		public bool? _isShown;
		public bool BoundIsShown
		{
			get => IsShown;
			set => IsShownChanged.InvokeAsync(value);
		}

		[Parameter]
		public bool IsShown
		{
			get
			{
				// Worked out once from container membership, then cached until the setter writes
				// it.
				_isShown ??= _modalContainer?.Modals.Contains(this) ?? false;

				return _isShown.Value;
			}
			set
			{
				if (_modalContainer != null)
				{
					// The check keeps a modal from being added to the list twice.
					if (value && !IsShown)
						_modalContainer.Modals.Add(this);

					if (!value)
						_modalContainer.Modals.Remove(this);
				}

				_isShown = value;
			}
		}

		[Parameter]
		public EventCallback<bool> IsShownChanged { get; set; }

		/// <summary>
		/// Fonctionnel seulement si la modale est dans le container
		/// </summary>
		public async Task Update()
		{
			StateHasChanged();
			_modalContainer?.Update();

			await Task.Delay(1);
		}


		/// <summary>
		/// Appelée quand la couche supérieure (le Layout) change, si on n'appelle pas ça, la valeur de IsShown n'est pas réinitialisée
		/// </summary>
		public override async Task SetParametersAsync(ParameterView parameters)
		{
			// Compared before the base call, because the base call overwrites IsShown.
			var isShownUpdated = parameters.TryGetValue<bool>(nameof(IsShown), out var newValue) && !Equals(newValue, IsShown);
			await base.SetParametersAsync(parameters); // We update the IsShown value

			// UPDATE REQUIRED HERE, but only if [IsShown] isn't equal to the previous stored value !

			if (isShownUpdated)
				await Update();
		}


		[Parameter]
		public string Class { get; set; } = "medium-modal";
		[Parameter]
		public bool CloseOnClickOutside { get; set; } = true;
	}
}
