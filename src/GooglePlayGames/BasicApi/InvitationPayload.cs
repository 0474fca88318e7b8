using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Invitation received delegate. Called when an invitation is received.
    /// </summary>
    /// <param name="invitation">The details of the invitation.</param>
    /// <param name="shouldAutoAccept">
    /// True means there was user action to accept the invitation through
    /// the GPG overlay - so UI operations are OK. False means the invitation
    /// was received through a system notification, so UI operations are
    /// not allowed until the user explicitly accepts the invitation.
    /// </param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
