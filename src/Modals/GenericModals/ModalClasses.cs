namespace com.evrivo.lib.modals.GenericModals
{
	/// <summary>
	/// Liste des classes de modales interessantes (fonctionnellement parlant)
	/// </summary>
	public static class ModalClasses
	{
		/// <summary>
		/// Fonctionne de maniere satisfaisante dans des ecrans comme tablettes en paysage
		/// </summary>
		public static string SmallModal = "small-modal";

		/// <summary>
		/// Permet d afficher entre 1 et 3 lignes de texte
		/// </summary>
		public static string MediumModal = "medium-modal";

		/// <summary>
		/// Permet d afficher entre 3 et 7 lignes de texte
		/// </summary>
		public static string MediumPlusModal = "medium-plus-modal";

		/// <summary>
		/// Affiche une modale assez large pour afficher des donnée tabulaires
		/// </summary>
		public static string LargeModal = "large-modal";

		/// <summary>
		/// These match the Class defaults in the modal components, but those defaults are literals,
		/// so editing a value here does not change them.
		/// </summary>
		public static string FullScreenModal = "full-screen-modal";
	}
}
