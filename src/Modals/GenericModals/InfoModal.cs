namespace com.evrivo.lib.modals.GenericModals
{
	public partial class InfoModal : ResultModal
	{
	}
}
