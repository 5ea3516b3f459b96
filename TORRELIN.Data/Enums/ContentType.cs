/*
 * Seven content kinds numbered 0 to 6. Inserting a member shifts every later number, which matters
 * anywhere the number is stored.
 */
namespace TORRELIN.Data.Enums
{
    public enum ContentType
    {
        ThirdPartyTermsDuringReg,
        ThirdPartyTerms,
        PrivacyPolicy,
        TermsOfUse,
        EULA,
        Help,
        Menu
    }
}
