using MelmeNex.Core;

namespace MelmeNex.Services
{
    /// <summary>Raised around showing an advisor message (can show, post show, saving).</summary>
    public delegate void AdvisorMessageHandler(object sender, AdvisorEventArgs e);

    /// <summary>Raised when two advisor messages collide.</summary>
    public delegate void AdvisorMessageCollisionEventHandler(object sender, AdvisorMessageCollisionEventArgs e);

    /// <summary>Raised when an element of an advisor message is clicked.</summary>
    public delegate void AdvisorMessageClickedHandler(object sender, AdvisorMessageClickedEventArgs e);

    /// <summary>Raised when an advisor message is closed.</summary>
    public delegate void AdvisorMessageClosedHandler(object sender, AdvisorMessageCloseEventArgs e);
}
