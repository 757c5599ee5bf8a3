/*
 * Runs an interactive demo of the question component. A first one-question prompt picks an
 * example, then a second component is built with several questions, asked, and its answers
 * printed. Each example follows the same steps: build a component, add questions, call Ask, and
 * read the answer list from the first tuple item. This code treats an empty answer list as
 * cancellation. Questions are built fluently, since AddOption, AddCustomInput and SetCustomInputs
 * each return the same Question.
 */
using System;
using System.Collections.Generic;
using ConsoleUI.Utils;
using Spectre.Console;

namespace ConsoleUI.Components
{
    /// <summary>
    /// Demo/test application for AskUserQuestions UI component.
    /// </summary>
    public class AskUserQuestionsUITest
    {
        /// <summary>
        /// Entry point of the demo. The final key press is awaited whichever branch ran, including
        /// when no example ran at all.
        /// </summary>
        public static void ExecuteTest()
        {
            var component = new AskUserQuestions.AskUserQuestionsComponent();
            component.AddQuestion(
                new Question("Example", "Which example would you like to run?")
                    .AddOption("Project Mood Check", "Original colors matching Claude Code UI")
                    .AddOption("Tech Stack Decision", "Custom colors + multi-select demo")
            );
            // Only the first tuple item, the answer list, is used here.
            var questions = component.Ask().Item1;
            // The choice is matched by the option's label text, so renaming the "Project Mood
            // Check" option without changing this string would send every non-empty answer to the
            // tech stack example. An empty list runs neither example.
            if (questions.Count > 0 && questions[0].SelectedOptions.Contains("Project Mood Check"))
                RunMoodCheckExample();
            else if (questions.Count > 0)
                RunTechStackExample();

            Console.WriteLine();
            AnsiConsole.MarkupLine("[dim]Press any key to exit...[/]");
            // intercept: true keeps the pressed key from being echoed to the console.
            AnsiConsole.Console.Input.ReadKey(intercept: true);
        }

        private static void RunMoodCheckExample()
        {
            var component = new AskUserQuestions.AskUserQuestionsComponent();
            // This count is set on the component itself, not on a Question, and it is set before
            // any question is added.
            component.CustomInputs = 1;
            component.AddQuestion(
                new Question("Mood Check", "How are you feeling about the project work we've accomplished today?")
                    .AddOption("Energized & Productive", "Feeling great about the progress, ready to keep going!")
                    .AddOption("Satisfied & Content", "Good session, happy with what we've accomplished")
                    .AddOption("A Bit Tired", "Productive but could use a break soon")
                    .AddOption("Overwhelmed", "A lot of information, need time to process")
            );
            // These three questions are built into locals and added after Mood Check in this
            // order.
            var energyQ = new Question("Energy Level", "What's your current energy level?")
                .AddOption("High", "Ready to tackle more tasks")
                .AddOption("Medium", "Can continue but pacing myself")
                .AddOption("Low", "Need a break soon");
            var qualityQ = new Question("Issue Quality", "How would you rate the quality of issues created?")
                .AddOption("Excellent", "Clear, actionable, well-documented")
                .AddOption("Good", "Mostly clear, minor improvements needed")
                .AddOption("Fair", "Some ambiguity, needs refinement")
                .AddOption("Poor", "Needs significant rework");
            var nextStepsQ = new Question("Next Steps", "What would you like to do next?")
                .AddOption("Continue working", "Keep the momentum going")
                .AddOption("Take a break", "Rest and recharge")
                .AddOption("Review work", "Look over what we've done")
                .AddOption("End session", "Wrap up for now");
            component.AddQuestion(energyQ);
            component.AddQuestion(qualityQ);
            component.AddQuestion(nextStepsQ);
            // Deconstruction discards the second tuple item.
            var (answers, _) = component.Ask();
            if (answers.Count > 0)
            {
                AnsiConsole.MarkupLine("[green]Mood check completed![/]\n");
                foreach (var q in answers)
                {
                    // Checked options and every filled custom field, as the Submit tab lists them.
                    var displayText = string.Join(", ", q.SelectedOptions.Concat(q.CustomTexts.Where(t => !string.IsNullOrEmpty(t))));
                    // Header and answer text are passed through Markup.Escape because they are
                    // embedded in a markup string; otherwise a bracket in a label or in typed text
                    // would be parsed as a style tag.
                    AnsiConsole.MarkupLine($"[blue]{Markup.Escape(q.Header)}:[/] {Markup.Escape(displayText)}");
                }
            }
            else
            {
                AnsiConsole.MarkupLine("[yellow]Cancelled.[/]");
            }
        }

        private static void RunTechStackExample()
        {
            var component = new AskUserQuestions.AskUserQuestionsComponent();
            // Each AddCustomInput call appends one placeholder, so this question carries two
            // custom-input placeholders after its four options.
            component.AddQuestion(
                new Question("Auth", "Which authentication method should we use?")
                    .AddOption("OAuth 2.0", "Industry standard, supports Google/GitHub SSO")
                    .AddOption("JWT", "Stateless tokens, good for microservices")
                    .AddOption("Session", "Traditional server-side sessions with cookies")
                    .AddOption("API Key", "Simple key-based auth for internal APIs")
                    .AddCustomInput("Other auth method...")
                    .AddCustomInput("Custom implementation...")
            );
            component.AddQuestion(
                new Question("Database", "Which database fits our needs?")
                    .AddOption("PostgreSQL", "Robust relational DB with JSON support")
                    .AddOption("MongoDB", "Flexible document store, good for rapid iteration")
                    .AddOption("SQLite", "Lightweight, file-based, great for small apps")
                    .AddCustomInput("Other database...")
                    .AddCustomInput("Custom storage solution...")
            );
            // This is the only question here created with multiSelect: true; the others keep the
            // single-select default.
            component.AddQuestion(
                new Question("Features", "Which features should we include?", multiSelect: true)
                    .AddOption("Dark Mode", "Light/dark theme toggle for user preference")
                    .AddOption("Notifications", "Push notifications and email alerts")
                    .AddOption("Analytics", "Usage tracking and reporting dashboard")
                    .AddOption("Export", "Data export to CSV, JSON, PDF formats")
                    .AddCustomInput("Custom feature idea...")
                    .AddCustomInput("Another feature request...")
            );
            component.AddQuestion(
                new Question("Deploy", "Where should we deploy?")
                    .SetCustomInputs(2)
                    .AddOption("AWS", "Full-featured cloud with broad service catalog")
                    .AddOption("Azure", "Microsoft ecosystem, great .NET integration")
                    .AddOption("GCP", "Strong ML/data capabilities, competitive pricing")
                    .AddOption("Self-hosted", "On-premise or VPS for full control")
                    .AddCustomInput("Other cloud provider...")
            );
            var (answers, _) = component.Ask();
            if (answers.Count > 0)
            {
                AnsiConsole.MarkupLine("[green]Tech stack decisions recorded![/]\n");
                foreach (var q in answers)
                {
                    // Uses the same formatting as the mood check: selected options followed by the
                    // non-empty custom texts, separated by commas.
                    var displayText = string.Join(", ", q.SelectedOptions.Concat(q.CustomTexts.Where(t => !string.IsNullOrEmpty(t))));
                    AnsiConsole.MarkupLine($"[blue]{Markup.Escape(q.Header)}:[/] {Markup.Escape(displayText)}");
                }
            }
            else
            {
                AnsiConsole.MarkupLine("[yellow]Cancelled.[/]");
            }
        }
    }
}
