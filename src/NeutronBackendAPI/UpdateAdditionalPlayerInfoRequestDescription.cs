namespace NeutronBackendAPI
{
    /// <summary>
    /// Plain settable bag of fields for one player's extra stats. Every int defaults to zero, so a
    /// property left unset is sent as zero rather than omitted.
    /// </summary>
    public class UpdateAdditionalPlayerInfoRequestDescription
    {
		/// <summary>
		/// Leaves NeutronID null until the caller sets it.
		/// </summary>
		public UpdateAdditionalPlayerInfoRequestDescription() { }

        /// <summary>
        /// Player NeutronID of the desired player whose additional information should be updated
        /// </summary>
		public string NeutronID { get; set; }

        /// <summary>
        /// Additional currency value #2 for the identified player.
        /// </summary>
        public int Currency2 { get; set; }

        /// <summary>
        /// Additional currency value #3 for the identified player.
        /// </summary>
        public int Currency3 { get; set; }

        /// <summary>
        /// Additional kills historic count for the identified player.
        /// </summary>
        public int Kills { get; set; }

        /// <summary>
        /// Additional deaths historic count for the identified player.
        /// </summary>
        public int Deaths { get; set; }

        /// <summary>
        /// Additional wins historic count for the identified player.
        /// </summary>
        public int Wins { get; set; }

        /// <summary>
        /// Additional games historic count for the identified player.
        /// </summary>
        public int Games { get; set; }

        /// <summary>
        /// Additional score value #1 for the identified player.
        /// </summary>
        public int Score1 { get; set; }

        /// <summary>
        /// Additional score value #2 for the identified player.
        /// </summary>
        public int Score2 { get; set; }
    }
}
