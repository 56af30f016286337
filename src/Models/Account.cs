namespace Translation.Models
{
    /// <summary>
    /// The signed-in user, as the sign-in service returns it.
    /// </summary>
    public class Account
    {
        public string Name { get; set; }
        public bool DataConsent { get; set; }
    }
}
