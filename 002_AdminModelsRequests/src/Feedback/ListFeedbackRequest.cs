/*
 * Feedback list request whose Language value defaults to 1 when omitted.
 */
namespace Admin.Models.Requests.Feedback;

public sealed class ListFeedbackRequest
{
    public int Language { get; set; } = 1;
}
