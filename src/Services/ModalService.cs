/*
 * Forwards each dialog request (yes/no question, error, info, loading, task loading) to the
 * ModalContainer stored in Container and awaits its result. Container must be assigned before any
 * call, since no method checks it for null.
 */
using com.evrivo.lib.modals;
using System;
using System.Threading.Tasks;

namespace com.evrivo.lib.modals
{
    public class ModalService : IModalService
    {
        public ModalContainer Container { get; set; }

        public async Task<bool> BooleanResul(string title, string message, string trueBtnText = "Oui", string falseBtnText = "Non")
        {
            return await Container.BooleanResul(title, message, trueBtnText, falseBtnText);
        }

        public async Task ShowError(Exception exception)
        {
            await Container.ShowError(exception);
        }

        public async Task ShowInfo(string title, string message)
        {
            await Container.ShowInfo(title, message);
        }

        public async Task ShowLoading(string title = "Chargement", string detail = null)
        {
            await Container.ShowLoading(title, detail);
        }

        /// <summary>
        /// The returned flag is whatever Container.TaskLoading reports for the supplied task.
        /// </summary>
        public async Task<bool> TaskLoading(Task task, string title = "Chargement", string detail = null)
        {
            return await Container.TaskLoading(task, title, detail);
        }
    }
}
