/*
 * Outcome of SendEmail; NoneArgument means no application path was given.
 */
namespace LanleVel.Controls.EmailManager.Models
{
    public enum EmailResult
    {
        Success,
        NoneArgument,
    }
}
