/*
 * Declares the modal calls a component awaits: a yes/no question returning the clicked choice,
 * error and info notices, and loading indicators, all displayed by the Container.
 */
using System;
using System.Threading.Tasks;

namespace com.evrivo.lib.modals
{
    public interface IModalService
    {
        ModalContainer Container { get; set; }

        Task<bool> BooleanResul(string title, string message, string trueBtnText = "Oui", string falseBtnText = "Non");

        Task ShowError(Exception exception);

        Task ShowInfo(string title, string message);

        Task ShowLoading(string title = "Chargement", string detail = null);

        Task<bool> TaskLoading(Task task, string title = "Chargement", string detail = null);
    }
}
