/*
 * Builds the command that confirms an email link with a pin. HandleInit captures the email and pin
 * from the input data. BuildRequest combines them with the player's Suid and the LinkPayload left
 * on App.Player by a successful MobileSetTether, so that command has to run first; otherwise the
 * payload sent is whatever value the property held before.
 */
using Launcher.Framework;
using Valrorix.Dravorio;
using Valrorix.Dravorio.Generated;

namespace Launcher.Dravorio
{
  public class MobileTetherConfirmFactory : IFactory<ICommand>
  {
    public ICommand Create()
    {
      return new MobileTetherConfirmCommand();
    }

    private class MobileTetherConfirmCommand : WebCommand<MobileTetherConfirm, MobileTetherConfirmRequest, MobileTetherConfirmResponse>
    {
      private string _email;
      private string _pin;

      public MobileTetherConfirmCommand() : base("MobileTetherConfirm")
      {
      }

      protected override bool HandleCheck()
      {
        return true;
      }

      protected override bool HandleInit(ref MobileTetherConfirm data)
      {
        _email = data.Email;
        _pin = data.Pin;
        return true;
      }

      protected override IJsonSerializable BuildRequest()
      {
        MobileTetherConfirmRequest request = new MobileTetherConfirmRequest
        {
          Suid = App.Player.Suid,
          Email = _email,
          Locale = "ru_RU",
          Payload = App.Player.LinkPayload,
          Pin = _pin
        };
        return request;
      }

      protected override void HandleExecute()
      {
      }

      protected override void HandleSuccess()
      {
      }

      protected override bool HandleFail(uint code, string message)
      {
        // Every failure code gives false, and HandleSuccess changes nothing.
        return false;
      }
    }
  }
}
