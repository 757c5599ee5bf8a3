namespace ConsoleUI.Components.AskUserQuestions;

/// <summary>
/// Configuration options for the AskUserQuestions component's own rendering colors.
/// </summary>
public class AskUserQuestionsColors
{
    /// <summary>
    /// Gets or sets the color for the question text.
    /// </summary>
    public string QuestionText { get; set; } = "white";

    /// <summary>
    /// Gets or sets the color for the "Review your answers" submit tab title.
    /// </summary>
    public string SubmitTitle { get; set; } = "white";

    /// <summary>
    /// Gets or sets the color for the "You have not answered all questions" warning.
    /// </summary>
    public string SubmitWarning { get; set; } = "yellow";

    /// <summary>
    /// Gets or sets the color for the bullet point next to answered questions.
    /// </summary>
    public string SubmitQuestionBullet { get; set; } = "cyan";

    /// <summary>
    /// Gets or sets the color for the arrow → next to answers.
    /// </summary>
    public string SubmitAnswerArrow { get; set; } = "grey";

    /// <summary>
    /// Gets or sets the color for the answer text in the submit tab.
    /// </summary>
    public string SubmitAnswer { get; set; } = "grey";

    /// <summary>
    /// Gets or sets the color for the "Ready to submit your answers?" prompt.
    /// </summary>
    public string SubmitPrompt { get; set; } = "white";
}
