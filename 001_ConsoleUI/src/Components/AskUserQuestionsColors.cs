using Spectre.Console;

namespace ConsoleUI.Components
{
    /// <summary>
    /// Color configuration for AskUserQuestions component.
    /// All colors use Spectre.Console color names for consistency with Spectre markup.
    /// </summary>
    public class AskUserQuestionsColors
    {
        /// <summary>
        /// Each value is a Spectre style string placed inside square brackets, so an invalid name
        /// would break the markup when rendered.
        /// </summary>
        public string QuestionText { get; set; } = "bold white";

        // Submit confirmation tab
        public string SubmitTitle { get; set; } = "bold white";
        /// <summary>
        /// These colors apply to the final submit tab, which lists each question with its answer.
        /// </summary>
        public string SubmitWarning { get; set; } = "yellow";
        public string SubmitQuestionBullet { get; set; } = "white";
        public string SubmitAnswerArrow { get; set; } = "blue";
        public string SubmitAnswer { get; set; } = "blue";
        public string SubmitPrompt { get; set; } = "white";
    }
}
