// Stand-in for the GameSparks SDK's requests; Send answers at once from the in-memory Backend.
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api.Responses;
using GameSparks.Core;
using static GameSparks.Backend;

namespace GameSparks.Api.Requests;

public abstract class GSTypedRequest<TRequest, TResponse> where TResponse : GSTypedResponse, new()
{
    readonly Dictionary<string, object> p = new();

    /// <summary>
    /// Runs the request and calls back before Send returns, unlike the SDK, which answers later
    /// once the server replies. A Refusal becomes a response that carries only its Errors.
    /// </summary>
    public void Send(Action<TResponse> callback)
    {
        var r = new TResponse();
        try
        {
            Run(r);
        }
        catch (Refusal e)
        {
            r = new TResponse { Errors = e.Errors };
        }
        callback?.Invoke(r);
    }

    internal abstract void Run(TResponse r);

    internal TRequest With(string name, object value)
    {
        p[name] = value;
        return (TRequest)(object)this;
    }

    internal object V(string name) => p.GetValueOrDefault(name);

    internal string S(string name) => V(name) as string;
}

public class AuthenticationRequest : GSTypedRequest<AuthenticationRequest, AuthenticationResponse>
{
    public AuthenticationRequest SetUserName(string v) => With("user", v);
    public AuthenticationRequest SetPassword(string v) => With("password", v);
    internal override void Run(AuthenticationResponse r) => SignIn(r, Players.FirstOrDefault(x => x.UserName != null
        && x.UserName == S("user") && x.Password == S("password")) ?? throw new Refusal("DETAILS", "UNRECOGNISED"));
}

public class RegistrationRequest : GSTypedRequest<RegistrationRequest, RegistrationResponse>
{
    public RegistrationRequest SetUserName(string v) => With("user", v);
    public RegistrationRequest SetPassword(string v) => With("password", v);
    public RegistrationRequest SetDisplayName(string v) => With("name", v);

    internal override void Run(RegistrationResponse r)
    {
        var user = S("user") ?? "";
        if (Players.Any(x => x.UserName == user))
            throw new Refusal("USERNAME", "TAKEN");
        var n = NewPlayer(S("name"));
        n.UserName = user;
        n.Password = S("password");
        SignIn(r, n);
    }
}

// One device, one player; a given display name replaces the old one.
public class DeviceAuthenticationRequest : GSTypedRequest<DeviceAuthenticationRequest, AuthenticationResponse>
{
    public DeviceAuthenticationRequest SetDisplayName(string v) => With("name", v);

    internal override void Run(AuthenticationResponse r)
    {
        if (Device == null)
            Device = NewPlayer(S("name"));
        else if (!string.IsNullOrEmpty(S("name")))
            Device.Name = S("name");
        SignIn(r, Device);
    }
}

public class FacebookConnectRequest : GSTypedRequest<FacebookConnectRequest, AuthenticationResponse>
{
    public FacebookConnectRequest SetAccessToken(string v) => With("token", v);
    public FacebookConnectRequest SetDoNotLinkToCurrentPlayer(bool v) => With("doNotLink", v);
    /// <summary>
    /// SetSwitchIfPossible and SetDurable are ignored here, and the sign-in always switches to the
    /// Facebook player.
    /// </summary>
    public FacebookConnectRequest SetSwitchIfPossible(bool v) => this;
    public FacebookConnectRequest SetDurable(bool v) => this;
    internal override void Run(AuthenticationResponse r) => SignIn(r, FacebookUser(S("token"), V("doNotLink") is true));
}

public class AccountDetailsRequest : GSTypedRequest<AccountDetailsRequest, AccountDetailsResponse>
{
    internal override void Run(AccountDetailsResponse r)
    {
        r.DisplayName = Me.Name;
        r.UserId = Me.Id;
    }
}

// The game's generated events: each sets the player's entry in its leaderboard.
public class LogEventRequest_postScore : GSTypedRequest<LogEventRequest_postScore, LogEventResponse>
{
    public LogEventRequest_postScore Set_score(long v) => With("score", v);
    internal override void Run(LogEventResponse r) => Post("highScoreLeaderboard", "score", V("score"));
}

public class LogEventRequest_postCoins : GSTypedRequest<LogEventRequest_postCoins, LogEventResponse>
{
    public LogEventRequest_postCoins Set_coins(long v) => With("coins", v);
    internal override void Run(LogEventResponse r) => Post("coinLeaderboard", "coins", V("coins"));
}

// The game's cloud event "SetScoreOnChallenge" keeps score and first question on the challenge.
public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
{
    public LogEventRequest SetEventKey(string v) => With(" key", v);
    public LogEventRequest SetEventAttribute(string name, string v) => With(name, v);
    public LogEventRequest SetEventAttribute(string name, long v) => With(name, v);

    internal override void Run(LogEventResponse r)
    {
        var me = Me;
        if (S(" key") != "SetScoreOnChallenge")
            throw new Refusal("eventKey", "INVALID");
        var c = Challenges.FirstOrDefault(x => x.Id == S("challengeInstanceId")) ?? throw new Refusal("challengeInstanceId", "INVALID");
        c.ScriptData.Set("player1Score", V("score")).Set("firstQNo", V("firstQNo"));
    }
}

public class AroundMeLeaderboardRequest : GSTypedRequest<AroundMeLeaderboardRequest, AroundMeLeaderboardResponse>
{
    public AroundMeLeaderboardRequest SetLeaderboardShortCode(string v) => With("board", v);
    /// <summary>
    /// Entry count, include-first and the social check are all ignored, so every entry of the board
    /// comes back, not only those around the player.
    /// </summary>
    public AroundMeLeaderboardRequest SetDontErrorOnNotSocial(bool v) => this;
    public AroundMeLeaderboardRequest SetEntryCount(long v) => this;
    public AroundMeLeaderboardRequest SetIncludeFirst(long v) => this;

    internal override void Run(AroundMeLeaderboardResponse r)
    {
        var me = Me;
        r.Data = Ranked(S("board")).Select((e, i) => new AroundMeLeaderboardResponse._LeaderboardData { Rank = i + 1,
            UserName = e.Player.Name, JSONData = new Dictionary<string, object> { [e.Field] = e.Value }, ExternalIds = e.Player.ExternalIds }).ToList();
    }
}

// Per asked board: the player's rank and value, if any.
public class GetLeaderboardEntriesRequest : GSTypedRequest<GetLeaderboardEntriesRequest, GetLeaderboardEntriesResponse>
{
    public GetLeaderboardEntriesRequest SetPlayer(string v) => With("player", v);
    public GetLeaderboardEntriesRequest SetLeaderboards(List<string> v) => With("boards", v);

    internal override void Run(GetLeaderboardEntriesResponse r)
    {
        var id = S("player") ?? Me.Id;
        r.BaseData = new GSData();
        foreach (var b in V("boards") as List<string> ?? new())
        {
            var list = Ranked(b);
            int i = list.FindIndex(e => e.Player.Id == id);
            r.BaseData.Set(b, i < 0 ? new GSData() : new GSData().Set("rank", i + 1L).Set(list[i].Field, list[i].Value));
        }
    }
}

// All other players; only the signed-in one is connected.
public class ListGameFriendsRequest : GSTypedRequest<ListGameFriendsRequest, ListGameFriendsResponse>
{
    internal override void Run(ListGameFriendsResponse r) => r.Friends = Players.Except(new[] { Me }).Select(x =>
        new ListGameFriendsResponse._Player { DisplayName = x.Name, Id = x.Id, Online = false, ExternalIds = x.ExternalIds }).ToList();
}

public class CreateChallengeRequest : GSTypedRequest<CreateChallengeRequest, CreateChallengeResponse>
{
    public CreateChallengeRequest SetChallengeShortCode(string v) => With("shortCode", v);
    public CreateChallengeRequest SetUsersToChallenge(List<string> v) => With("users", new List<string>(v));
    public CreateChallengeRequest SetEndTime(DateTime v) => With("end", v);
    /// <summary>
    /// The challenge message and the max-players and auto-start settings are dropped here.
    /// </summary>
    public CreateChallengeRequest SetChallengeMessage(string v) => this;
    public CreateChallengeRequest SetAccessType(string v) => With("access", v);
    public CreateChallengeRequest SetMaxPlayers(long v) => this;
    public CreateChallengeRequest SetAutoStartJoinedChallengeOnMaxPlayers(bool v) => this;

    internal override void Run(CreateChallengeResponse r)
    {
        var c = new Challenge { Id = NewId(), From = Me, ShortCode = S("shortCode"), Access = S("access"),
            To = V("users") as List<string> ?? new(), End = V("end") as DateTime? };
        Challenges.Add(c);
        r.ChallengeInstanceId = c.Id;
    }
}

// Challenges sent to this player.
public class ListChallengeRequest : GSTypedRequest<ListChallengeRequest, ListChallengeResponse>
{
    public ListChallengeRequest SetShortCode(string v) => With("shortCode", v);
    public ListChallengeRequest SetState(string v) => With("state", v);
    public ListChallengeRequest SetEntryCount(long v) => With("count", v);

    internal override void Run(ListChallengeResponse r)
    {
        var me = Me;
        // Only the state RECEIVED lists anything here; any other state gives an empty list.
        r.ChallengeInstances = Find(c => S("state") == "RECEIVED" && c.To.Contains(me.Id)
            && (S("shortCode") == null || c.ShortCode == S("shortCode")), V("count"));
    }
}

// Other players' challenges of that access type.
public class FindChallengeRequest : GSTypedRequest<FindChallengeRequest, FindChallengeResponse>
{
    public FindChallengeRequest SetAccessType(string v) => With("access", v);
    public FindChallengeRequest SetCount(long v) => With("count", v);

    internal override void Run(FindChallengeResponse r)
    {
        var me = Me;
        r.ChallengeInstances = Find(c => c.Access != null && c.Access == S("access") && c.From != me, V("count"));
    }
}
