using System;

namespace SharedLogicUtils.source.Services
{
    /// <summary>
    /// List of metric names used by Rainier specific code. Use description to help clarify what a metric represents.
    /// For generic namespace consumers (e.g. C# SDK and Unity Game Server), it might be best to put only metric names in a separate file.
    /// </summary>
    public static class Metrics
    {
        // Action timeout as managed by the ActionTimer class
        public const string ActionTimerTimeout = "action.timer.timeout";

        // Timeouts managed by the PvpStateMachine class
        public const string ConfirmationTimerTimeout = "action.timer.timeout.confirm";
        public const string SetupTimerTimeout = "action.timer.timeout.setup";
        /// <summary>
        /// These three use the battle prefix. The confirm and setup names above sit under
        /// action.timer.timeout, so a prefix filter on that name also counts them.
        /// </summary>
        public const string BattleReadyTimeout = "battle.ready.timeout";
        public const string BattleTurnTimeout = "battle.turn.timeout";
        public const string BattleOverTimeout = "battle.over.timeout";

        public const string TattleTimerTimeout = "tattle.timer.timeout";

        // Reconnect requeue as managed by the GameManager class
        public const string IncorrectMessageIndex = "msg.requeue.idx";
        /// <summary>
        /// All requeue reasons share the msg.requeue prefix. The suffix alone tells them apart.
        /// </summary>
        public const string MismatchedOperationId = "msg.requeue.opid";
        public const string MissingMatchInfo = "msg.requeue.minfo";
        public const string UninitializedCaches = "msg.requeue.ucache";

        // Misc PVP metrics
        public const string Concede = "concede";

        // Emote metrics
        public const string Emote = "emote.sent";
        /// <summary>
        /// Uses the emotes prefix, so a filter on emote.sent does not include it.
        /// </summary>
        public const string EmotesMuted = "emotes.muted";

        // Misc Network metrics
        public const string ClientNetworkingException = "net.exception";

        // Default metrics placeholder that must be injected at some point.
        public static Action<string, string> Increment = (name, info) => { };
    }
}
