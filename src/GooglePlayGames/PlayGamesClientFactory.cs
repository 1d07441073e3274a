/*
 * Picks the Play Games client. In the Unity editor it returns a DummyClient; anywhere else it
 * returns a NativeClient built from the given configuration and an AndroidClient, and it logs
 * which one it creates.
 */
namespace GooglePlayGames
{
  using GooglePlayGames.BasicApi;

  internal class PlayGamesClientFactory
  {
    internal static IPlayGamesClient GetPlatformPlayGamesClient(PlayGamesClientConfiguration config)
    {
      if (UnityEngine.Application.isEditor)
      {
        OurUtils.Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
        return new DummyClient();
      }

      OurUtils.Logger.d("Creating Android IPlayGamesClient Client");
      return new GooglePlayGames.Native.NativeClient(config, new GooglePlayGames.Android.AndroidClient());
    }
  }
}
