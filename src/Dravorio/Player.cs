/*
 * Holds the player's identity and session values, filled either from a token response or from
 * stored user data. It also keeps a list of tethers, each with its own Suid, token, avatar and
 * name. Switching to a tether copies those values over the player's own and then persists them
 * through the WriteUserData command. An entry-point type is derived from the text of a Suid before
 * its first colon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Launcher.Framework;
using Valrorix.Dravorio.Generated;

namespace Launcher.Dravorio
{
  public class Player
  {
    /// <summary>
    /// Tethers known for this player; AddTether leaves out any entry that Contains already finds.
    /// </summary>
    private readonly List<MobileTether> _tethers = new List<MobileTether>();

    private ulong _registrationTs;
    private string _avatar;
    private string _name;
    private string _suid;
    private string _suidSimulate;
    private string _token;
    /// <summary>
    /// This default stays until Parse with UnityUserData replaces it.
    /// </summary>
    private string _version = "1.1";
    private string _currency;
    private string _country;
    private AuthOptionEnum _auth;

    public string LinkPayload { get; set; }

    public EntryPointType EntryPoint
    {
      get
      {
        // Suid must be non-null and contain a colon; for "abc:123" the prefix "abc" goes to
        // FromString. Without a colon, IndexOf returns -1 and Substring throws.
        int index = Suid.IndexOf(":", StringComparison.Ordinal);
        return EntryPointTypeUtils.FromString(Suid.Substring(0,index));
      }
    }

    public ulong RegistrationTs
    {
      get { return _registrationTs; }
    }

    public string Avatar
    {
      get { return _avatar; }
    }

    public string Name
    {
      get{ return _name; }
    }

    public string Suid
    {
      get { return _suid; }
    }

    public string SuidSimulate
    {
      get { return _suidSimulate; }
    }

    public string Token
    {
      get { return _token; }
    }

    public string Currency
    {
      get { return _currency; }
    }

    public string Country
    {
      get { return _country; }
    }

    public AuthOptionEnum Auth
    {
      get { return _auth; }
    }

    public string Version
    {
      get { return _version; }
    }

    public bool IsLoggedIn
    {
      // Being logged in means only that a non-empty token is held.
      get { return !string.IsNullOrEmpty(Token); }
    }

    /// <summary>
    /// Leaves the simulated Suid, registration time, version and auth untouched, so they keep the
    /// values from an earlier Parse.
    /// </summary>
    public void Parse(ref MobileGetTokenResponse authResponse)
    {
      _avatar = authResponse.Tether.User_avatar;
      _name = authResponse.Tether.User_name;
      _suid = authResponse.Tether.Suid;
      _token = authResponse.Tether.Token;
      _currency = authResponse.Currency;
      _country = authResponse.Country;
    }

    /// <summary>
    /// Currency and country are not touched and keep their earlier values.
    /// </summary>
    public void Parse(ref UnityUserData userData)
    {
      _avatar = userData.Avatar;
      _name = userData.Name;
      _suid = userData.Suid;
      _suidSimulate = userData.SuidSimulate;
      _token = userData.Token;
      _registrationTs = userData.RegistrationTs;
      _version = userData.Version;
      _auth = userData.Auth;
    }

    public void AddTether(MobileTether tether)
    {
      if (!_tethers.Contains(tether))
      {
        _tethers.Add(tether);
      }
    }

    public bool HasTether(EntryPointType entryPointType)
    {
      foreach (MobileTether tether in _tethers)
      {
        // Each tether's Suid needs a colon, as in EntryPoint; the first match returns true.
        int index = tether.Suid.IndexOf(":", StringComparison.Ordinal);
        string tetherName = tether.Suid.Substring(0, index);
        EntryPointType type = EntryPointTypeUtils.FromString(tetherName);
        if (type == entryPointType)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// The fields are overwritten before the write, so they stay changed even when WriteUserData
    /// returns false.
    /// </summary>
    public bool SetTether(MobileTether tether)
    {
      _suid = tether.Suid;
      _token = tether.Token;
      _avatar = tether.User_avatar;
      _name = tether.User_name;

      if (Commander.Execute<WriteUserData>())
      {
        return true;
      }

      return false;
    }

    public bool SetTether(EntryPointType entryPointType)
    {
      // Matching tethers are tried in list order. If persisting one fails, the next match is
      // tried. The result is false only when none match or every write fails.
      foreach (MobileTether tether in _tethers)
      {
        int index = tether.Suid.IndexOf(":", StringComparison.Ordinal);
        string tetherName = tether.Suid.Substring(0, index);
        EntryPointType type = EntryPointTypeUtils.FromString(tetherName);

        if (type == entryPointType)
        {
          if (SetTether(tether))
          {
            return true;
          }
        }
      }

      return false;
    }
  }
}
