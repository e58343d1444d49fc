namespace Assets.Internal
{
    /// <summary>
    /// Статические настройки, используется для сохранения игровых настроек между сменами сцен
    /// </summary>
    public static class StaticSettings
    {
        /// <summary> Тип матча PvP или PvE </summary>
        public static GameType CurrentGameType;

        /// <summary> Сторона за которую будет играть хост ( кто сервер ) </summary>
        public static bool HostPlayerSide;

        /// <summary> Имена игроков при многопользовательских матчах </summary>
        public static string HostPlayerName = "TestHost";

        /// <summary> Имена игроков при многопользовательских матчах </summary>
        public static string JoinPlayerName = "TestClient";
    }
}
