/*
 * Builds the command that sends a password-reset request for an email address. HandleInit takes
 * the email from the input data, and BuildRequest pairs it with the current language from
 * Translator. No response data is kept.
 */
using Launcher.Framework;
using Launcher.Dravorio;
using Valrorix.Dravorio;
using Valrorix.Dravorio.Generated;

namespace Launcher.Dravorio
{
  public class MobileResetEmailPasswordFactory : IFactory<ICommand>
  {
    public ICommand Create()
    {
      return new MobileResetEmailPasswordCommand();
    }

    private class MobileResetEmailPasswordCommand : WebCommand<MobileResetEmailPassword, MobileResetEmailPasswordRequest, MobileResetEmailPasswordResponse>
    {
      private string _email;

      public MobileResetEmailPasswordCommand() : base("MobileResetEmailPassword")
      {
      }

      protected override bool HandleInit(ref MobileResetEmailPassword data)
      {
        // BuildRequest takes no arguments, so the email has to be kept in this field until the
        // request is built.
        _email = data.Email;
        return true;
      }

      protected override bool HandleCheck()
      {
        return true;
      }

      protected override IJsonSerializable BuildRequest()
      {
        MobileResetEmailPasswordRequest request = new MobileResetEmailPasswordRequest
        {
          Email = _email,
          Locale = Translator.GetLanguage().ToString()
        };
        return request;
      }

      protected override void HandleExecute()
      {
      }

      protected override bool HandleFail(uint code, string message)
      {
        // Returns true only for codes 17 and 16; any other failure code gives false.
        return code == 17u ||
               code == 16u;
      }

      protected override void HandleSuccess()
      {
      }
    }
  }
}
