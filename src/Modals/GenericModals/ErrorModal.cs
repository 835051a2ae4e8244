/*
 * Puts an exception's message in the modal, shows it and waits until it closes.
 */
using System;
using System.Threading.Tasks;

namespace com.evrivo.lib.modals.GenericModals
{
	public partial class ErrorModal : ResultModal
	{
		public async Task ShowException(Exception exception)
		{
			Message = exception.Message;
			await AwaitResult();
		}
	}
}
