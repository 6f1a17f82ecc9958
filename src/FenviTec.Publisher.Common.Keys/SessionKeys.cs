namespace FenviTec.Publisher.Common.Keys
{
    /// <summary>
    /// Names of the values kept in the session. RolesKey also prefixes the person's ID in the
    /// cache of roles that GlobalBase reads.
    /// </summary>
    public static class SessionKeys
    {
        public const string Captcha = "Captcha";
        public const string Javascript = "Javascript";
        public const string PersonNameKey = "PersonName";
        public const string PersonSurnameKey = "PersonSurname";
        public const string OrganisationKey = "Organisation";
        public const string EmailKey = "Email";
        public const string WebsiteKey = "Website";
        public const string NoTimesLoggedInKey = "NoTimesLoggedIn";
        public const string RolesKey = "roles";
    }
}
