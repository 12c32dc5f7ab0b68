/*
 * Builds the command that starts linking an email to the current player. The request carries the
 * player's Suid and Token along with the email captured in HandleInit. On success, the response
 * payload is saved to App.Player.LinkPayload, where the confirm command later reads it.
 */
using Launcher.Framework;
using Launcher.Dravorio;
using Valrorix.Dravorio;
using Valrorix.Dravorio.Generated;

namespace Launcher.Dravorio
{
  public class MobileSetTetherFactory : IFactory<ICommand>
  {
    public ICommand Create()
    {
      return new MobileSetTetherCommand();
    }


    private class MobileSetTetherCommand : WebCommand<MobileSetTether, MobileSetTetherRequest, MobileSetTetherResponse>
    {
      private string _email;

      public MobileSetTetherCommand() : base("MobileSetTether")
      {
      }

      protected override bool HandleInit(ref MobileSetTether data)
      {
        _email = data.Email;
        return true;
      }

      protected override bool HandleCheck()
      {
        return true;
      }

      protected override IJsonSerializable BuildRequest()
      {
        MobileSetTetherRequest request = new MobileSetTetherRequest
        {
          Suid = App.Player.Suid,
          Email = _email,
          Locale = "ru_RU",
          Token = App.Player.Token
        };
        return request;
      }

      protected override void HandleExecute()
      {
      }

      protected override void HandleSuccess()
      {
        // MobileTetherConfirm sends this payload back with the pin, so this command must succeed
        // before the confirmation request is built.
        App.Player.LinkPayload = Response.Payload;
      }

      protected override bool HandleFail(uint code, string message)
      {
        // Every failure code gives false.
        return false;
      }
    }
  }
}
