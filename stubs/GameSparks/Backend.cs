// Stand-in for the GameSparks backend (the game's server): players, leaderboard entries and
// challenges, kept in memory for this process. The host (tests) empties it with Backend.Reset().
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks;
public static class Backend
{
    internal class Player
    {
        internal string Id, UserName, Password, Name, FbId;
        internal GSData ExternalIds => FbId == null ? new GSData() : new GSData().Set("FB", FbId);
    }

    internal class Challenge
    {
        internal string Id, ShortCode, Access;
        internal Player From;
        internal List<string> To;
        internal DateTime? End;
        internal GSData ScriptData = new GSData();
    }

    // Thrown while a request is handled; Send then answers with these errors.
    internal class Refusal : Exception
    {
        internal readonly GSData Errors;
        internal Refusal(string name, string value) => Errors = new GSData().Set(name, value);
    }

    internal static readonly List<Player> Players = new List<Player>();
    internal static readonly List<Challenge> Challenges = new List<Challenge>();
    static readonly Dictionary<string, Dictionary<Player, long>> boards = new Dictionary<string, Dictionary<Player, long>>();
    internal static readonly Dictionary<string, string> Fields = new Dictionary<string, string>();
    internal static Player Current, Device;
    static int lastId;

    public static void Reset()
    {
        Players.Clear();
        Challenges.Clear();
        boards.Clear();
        Fields.Clear();
        Current = Device = null;
        lastId = 0;
    }

    internal static Player Me => Current ?? throw new Refusal("authentication", "NOTAUTHORIZED");

    internal static string NewId() => (++lastId).ToString("x24");

    internal static Player NewPlayer(string name)
    {
        var p = new Player { Id = NewId(), Name = name ?? "" };
        Players.Add(p);
        return p;
    }

    internal static void SignIn(AuthenticationResponse r, Player p)
    {
        Current = p;
        r.DisplayName = p.Name;
        r.UserId = p.Id;
    }

    // A player already linked to the token's Facebook user; else the signed-in one, if not
    // linked and linking is allowed; else a new player.
    internal static Player FacebookUser(string token, bool doNotLink)
    {
        var t = global::Facebook.Unity.AccessToken.CurrentAccessToken;
        if (t == null || token == null || t.TokenString != token)
            throw new Refusal("accessToken", "NOTAUTHORISED");
        var p = Players.FirstOrDefault(x => x.FbId == t.UserId);
        if (p == null)
        {
            p = !doNotLink && Current != null && Current.FbId == null ? Current : NewPlayer(null);
            p.FbId = t.UserId;
        }
        return p;
    }

    internal static void Post(string board, string field, object value)
    {
        var me = Me;
        Fields[board] = field;
        if (!boards.TryGetValue(board, out var b))
            boards[board] = b = new Dictionary<Player, long>();
        b[me] = (long)value;
    }

    // Best first; equal values keep the order of first posting.
    internal static List<KeyValuePair<Player, long>> Ranked(string board) =>
        boards.TryGetValue(board ?? "", out var b) ? b.OrderByDescending(e => e.Value).ToList() : new List<KeyValuePair<Player, long>>();

    internal static List<ListChallengeResponse._Challenge> Find(Func<Challenge, bool> match, object count) =>
        Challenges.Where(match).Take((int)(count as long? ?? 50)).Select(c => new ListChallengeResponse._Challenge
        {
            ChallengeId = c.Id,
            Challenger = new ListChallengeResponse._Challenge._PlayerDetail { Name = c.From.Name, Id = c.From.Id, ExternalIds = c.From.ExternalIds },
            EndDate = c.End,
            ScriptData = new GSData(c.ScriptData.Values),
        }).ToList();
}
