using System;
using System.Linq;

namespace NeutronBackendAPI
{
    /// <summary>
    /// Plain settable bag of sign-up fields; nothing here checks them, so any property may still be
    /// null when the request is built from it.
    /// </summary>
    public class CreatePlayerRequestDescription
    {
		#region Public

		/// <summary>
		/// Default constructor
		/// </summary>
		public CreatePlayerRequestDescription() { }

        /// <summary>
		/// User name of the new player
		/// </summary>
		public string UserName { get; set; }

		/// <summary>
		/// Display Name of the new player
		/// </summary>
		public string DisplayName { get; set; }

		/// <summary>
		/// Email of the new player
		/// </summary>
		public string Email { get; set; }

		/// <summary>
		/// Password for the new player
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// Country the player belongs to in ISO 3166 format ("US", "BR", ...)
		/// </summary>
		public string Country { get; set; }

		/// <summary>
		/// Device Model from the player device, in case the new player will be created as a Guest player
		/// This identifier is simply sent to the server for statistical purposes
		/// </summary>
		public string DeviceModel { get; set; }

		/// <summary>
		/// Device Type from the player device, in case the new player will be created as a Guest player
		/// This identifier is simply sent to the server for statistical purposes
		/// </summary>
		public string DeviceType { get; set; }

		/// <summary>
		/// Platform identifier
		/// This identifier is simply sent to the server for statistical purposes
		/// </summary>
		public string Platform { get; set; }
		#endregion
	}
}
