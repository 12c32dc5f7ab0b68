/*
 * LionKey holds only a key name and asks Translator for its text each time it becomes a string, so
 * one static key serves every language; LionKeys creates one key per text. Nothing is looked up
 * when the keys are created, so these fields can be initialised before any language is loaded. A
 * key converted before InitLion has run reads whatever GetText Translator holds then, which starts
 * as a new GetText().
 */
namespace Launcher.Framework
{
    /// <summary>
    /// A key of the language files. It turns into its text in the current language when used as a
    /// string.
    /// </summary>
    public struct LionKey
    {
        /// <summary>
        /// The untranslated name used for the lookup; it is null in a default(LionKey).
        /// </summary>
        public readonly string Key;

        public LionKey(string key)
        {
            Key = key;
        }

        /// <summary>
        /// The key is looked up anew on every call, with no caching. So after SetLanguage switches
        /// from en_US to ru_RU, the same LionKeys.MainButtonPlay returns the Russian text on its
        /// next call.
        /// </summary>
        public override string ToString()
        {
            return Translator.Translate(Key);
        }

        /// <summary>
        /// Upper-cases the translated text, not the key, with the current culture's casing rules.
        /// </summary>
        public string ToUpper()
        {
            return ToString().ToUpper();
        }

        /// <summary>
        /// The replacement works on the translated text, so the placeholder must appear in that
        /// language's text. When oldValue is absent, the text comes back unchanged.
        /// </summary>
        public string Replace(string oldValue, string newValue)
        {
            return ToString().Replace(oldValue, newValue);
        }

        /// <summary>
        /// Lets a key stand wherever a string is expected and translates at that moment. The
        /// resulting string is fixed, so text already shown keeps its old language until it is set
        /// again.
        /// </summary>
        public static implicit operator string(LionKey lionKey)
        {
            return lionKey.ToString();
        }
    }

    /// <summary>
    /// Every key the windows read; each has a text in every language file.
    /// </summary>
    public static class LionKeys
    {
        /// <summary>
        /// nameof makes each key exactly its field's name, spelling included, so renaming a field
        /// renames the key every language file must contain. LionKey is a struct, so reading a
        /// field gives a copy; that copy behaves the same because Key is readonly.
        /// </summary>
        public static readonly LionKey AccountButtonChangePassword = new LionKey(nameof(AccountButtonChangePassword));
        public static readonly LionKey AccountButtonLink = new LionKey(nameof(AccountButtonLink));
        public static readonly LionKey AccountButtonLogout = new LionKey(nameof(AccountButtonLogout));
        public static readonly LionKey AccountChangePasswordTitle = new LionKey(nameof(AccountChangePasswordTitle));
        public static readonly LionKey AccountPasswordShortError = new LionKey(nameof(AccountPasswordShortError));
        public static readonly LionKey AccountPasswordWasChanged = new LionKey(nameof(AccountPasswordWasChanged));
        public static readonly LionKey AccountTextEmailsNotEqual = new LionKey(nameof(AccountTextEmailsNotEqual));
        public static readonly LionKey AccountTextFillFieldPin = new LionKey(nameof(AccountTextFillFieldPin));
        public static readonly LionKey AccountTextNotLinkedDescription = new LionKey(nameof(AccountTextNotLinkedDescription));
        public static readonly LionKey AccountTextNotLinkedTitle = new LionKey(nameof(AccountTextNotLinkedTitle));
        public static readonly LionKey AccountTextPasswordsNotEqual = new LionKey(nameof(AccountTextPasswordsNotEqual));
        public static readonly LionKey AccountTextSettings = new LionKey(nameof(AccountTextSettings));
        public static readonly LionKey AccountTextWeWillSendPin = new LionKey(nameof(AccountTextWeWillSendPin));
        public static readonly LionKey AccountTextWindowTitle = new LionKey(nameof(AccountTextWindowTitle));
        public static readonly LionKey AccountTextWrongEmail = new LionKey(nameof(AccountTextWrongEmail));
        public static readonly LionKey AccountTextWrongPin = new LionKey(nameof(AccountTextWrongPin));
        public static readonly LionKey AccountTextYouLoggedInWith = new LionKey(nameof(AccountTextYouLoggedInWith));
        public static readonly LionKey AccountTextYourId = new LionKey(nameof(AccountTextYourId));
        public static readonly LionKey AuthButtonForgotPassword = new LionKey(nameof(AuthButtonForgotPassword));
        public static readonly LionKey AuthButtonLogin = new LionKey(nameof(AuthButtonLogin));
        public static readonly LionKey AuthButtonOrLogin = new LionKey(nameof(AuthButtonOrLogin));
        public static readonly LionKey AuthButtonRegister = new LionKey(nameof(AuthButtonRegister));
        public static readonly LionKey AuthButtonRegisterOr = new LionKey(nameof(AuthButtonRegisterOr));
        public static readonly LionKey AuthTextAgreeMarketing = new LionKey(nameof(AuthTextAgreeMarketing));
        public static readonly LionKey AuthTextAgreePolicyAnd = new LionKey(nameof(AuthTextAgreePolicyAnd));
        public static readonly LionKey AuthTextAgreePolicyBegin = new LionKey(nameof(AuthTextAgreePolicyBegin));
        public static readonly LionKey AuthTextAlreadyRegistered = new LionKey(nameof(AuthTextAlreadyRegistered));
        public static readonly LionKey AuthTextPaymentPolicy = new LionKey(nameof(AuthTextPaymentPolicy));
        public static readonly LionKey AuthTextPleseAgreePolicy = new LionKey(nameof(AuthTextPleseAgreePolicy));
        public static readonly LionKey AuthTextPrivacyPolicy = new LionKey(nameof(AuthTextPrivacyPolicy));
        public static readonly LionKey AuthTextRefundPolicy = new LionKey(nameof(AuthTextRefundPolicy));
        public static readonly LionKey AuthTextTermsOfService = new LionKey(nameof(AuthTextTermsOfService));
        public static readonly LionKey AuthTextWrongPassword = new LionKey(nameof(AuthTextWrongPassword));
        public static readonly LionKey CheckingUpdates = new LionKey(nameof(CheckingUpdates));
        public static readonly LionKey DeleteButtonDelete = new LionKey(nameof(DeleteButtonDelete));
        public static readonly LionKey DeleteButtonDeleteGame = new LionKey(nameof(DeleteButtonDeleteGame));
        public static readonly LionKey DeleteTextAreYouSure = new LionKey(nameof(DeleteTextAreYouSure));
        public static readonly LionKey DirectoryCreateShortcut = new LionKey(nameof(DirectoryCreateShortcut));
        public static readonly LionKey DirectoryStartMenu = new LionKey(nameof(DirectoryStartMenu));
        public static readonly LionKey ForgotButtonReset = new LionKey(nameof(ForgotButtonReset));
        public static readonly LionKey ForgotTextInfoWereSent = new LionKey(nameof(ForgotTextInfoWereSent));
        public static readonly LionKey ForgotTextInfoWillBeSent = new LionKey(nameof(ForgotTextInfoWillBeSent));
        public static readonly LionKey ForgotTextResetTitle = new LionKey(nameof(ForgotTextResetTitle));
        public static readonly LionKey GeneralButtonPlay = new LionKey(nameof(GeneralButtonPlay));
        public static readonly LionKey GeneralTextEnterEmail = new LionKey(nameof(GeneralTextEnterEmail));
        public static readonly LionKey GeneralTextEnterPassword = new LionKey(nameof(GeneralTextEnterPassword));
        public static readonly LionKey GeneralTextFillFieldEmail = new LionKey(nameof(GeneralTextFillFieldEmail));
        public static readonly LionKey GeneralTextFillFieldPassword = new LionKey(nameof(GeneralTextFillFieldPassword));
        public static readonly LionKey GeneralTextLogInVia = new LionKey(nameof(GeneralTextLogInVia));
        public static readonly LionKey GeneralTextNotRegisteredEmail = new LionKey(nameof(GeneralTextNotRegisteredEmail));
        public static readonly LionKey GeneralTextRetryEmail = new LionKey(nameof(GeneralTextRetryEmail));
        public static readonly LionKey GeneralTextRetryPassword = new LionKey(nameof(GeneralTextRetryPassword));
        public static readonly LionKey GeneralTextWrongData = new LionKey(nameof(GeneralTextWrongData));
        public static readonly LionKey LoadingAssetsDownload = new LionKey(nameof(LoadingAssetsDownload));
        public static readonly LionKey LoadingUnpacking = new LionKey(nameof(LoadingUnpacking));
        public static readonly LionKey MainButtonDownload = new LionKey(nameof(MainButtonDownload));
        public static readonly LionKey MainButtonPlay = new LionKey(nameof(MainButtonPlay));
        /// <summary>
        /// A new text needs both a field here and an entry of the same name in each
        /// Assets/Data/Lion/&lt;locale&gt;.json that InitLion loads.
        /// </summary>
        public static readonly LionKey MainButtonSupport = new LionKey(nameof(MainButtonSupport));
    }
}
