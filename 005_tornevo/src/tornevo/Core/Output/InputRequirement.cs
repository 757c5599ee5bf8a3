/*
 * Describes how a console prompt should treat an input: whether it is required, its default and
 * initial values, and a validator. Instances are immutable; every fluent method returns a new
 * requirement. Validators and Templates build reusable checks and preset requirements. CheckValue
 * applies the required test before the validator chain, which is built up by AddValidation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static tornevo.Core.Output.InputRequirement<string>;

namespace tornevo.Core.Output;

/// <summary>
/// String-specialised form, so string prompts can omit the type argument.
/// </summary>
public class InputRequirement : InputRequirement<string>
{
    public InputRequirement(bool isRequired,
                            string defaultValue = null,
                            string initialValue = null, 
                            Func<string, ResultValidation> validator = null)
    : base(isRequired, defaultValue, initialValue, validator)
    {
    }
}


/// <summary>
/// Every property is get-only, so a requirement cannot change after construction.
/// </summary>
public class InputRequirement<T>
{
    // Constructor with optional parameters pattern
    public InputRequirement(bool isRequired, 
                            T defaultValue = default,
                            T initialValue = default, 
                            Func<T, ResultValidation> validator = null)
    {
        IsRequired = isRequired;
        DefaultValue = defaultValue;
        InitialValue = initialValue;
        Validator = validator;
    }

    public bool IsRequired { get; }
    public T DefaultValue { get; }
    public T InitialValue { get; }
    public Func<T, ResultValidation> Validator { get; }

    // Static factory methods for common cases
    public static InputRequirement<T> Required() => new(true);
    /// <summary>
    /// The factory methods differ only in which constructor arguments they set. None of them adds a
    /// validator except WithValidation.
    /// </summary>
    public static InputRequirement<T> Optional() => new(false);
    public static InputRequirement<T> RequiredWithDefault(T defaultValue) => new(true, defaultValue);
    public static InputRequirement<T> WithDefault(T defaultValue) => new(false, defaultValue);
    public static InputRequirement<T> WithInitial(T initialValue) => new(false, initialValue: initialValue);
    public static InputRequirement<T> WithValues(T defaultValue, T initialValue) => new(false, defaultValue, initialValue);
    public static InputRequirement<T> WithValidation(Func<T, ResultValidation> validator, 
                                                        bool isRequired = false,
                                                        T defaultValue = default, 
                                                        T initialValue = default) 
        => new(isRequired, defaultValue, initialValue, validator);

    // Fluent interface methods
    public InputRequirement<T> WithIsRequired(bool isRequired) 
        => new(isRequired, DefaultValue, InitialValue, Validator);

    /// <summary>
    /// The With* methods copy every other setting unchanged, the validator included.
    /// </summary>
    public InputRequirement<T> WithNewDefault(T defaultValue) 
        => new(IsRequired, defaultValue, InitialValue, Validator);

    public InputRequirement<T> WithNewInitial(T initialValue) 
        => new(IsRequired, DefaultValue, initialValue, Validator);

    /// <summary>
    /// Chains validators so the first error stops the chain. The new validator runs only when the
    /// existing one succeeds, so the earlier validator's error is the one reported.
    /// </summary>
    public InputRequirement<T> AddValidation(Func<T, ResultValidation> additionalValidator)
    {
        return InputRequirement<T>.WithValidation(
            Validator == null ? additionalValidator : value =>
            {
                var firstResult = Validator(value);
                // If the first validator fails, its result is returned and the additional
                // validator is never called.
                return firstResult.Successful ? additionalValidator(value) : firstResult;
            }, IsRequired, DefaultValue, InitialValue);
    }

    // Method to validate values against the requirement
    public ResultValidation CheckValue(T value)
    {
        // The required test compares against default(T). For strings only null counts as missing,
        // so "" passes. For value types 0, 0m or DateTime.MinValue count as missing.
        if (IsRequired && EqualityComparer<T>.Default.Equals(value, default))
        {
            return ResultValidation.Error("Value is required");
        }

        // With no validator, any value that passes the required test succeeds.
        return Validator?.Invoke(value) ?? ResultValidation.Success();
    }
}

// Common validation functions
public static class Validators
{
    /// <summary>
    /// Each validator returns a ResultValidation. The ones taking parameters return a function, so
    /// they can be passed to AddValidation.
    /// </summary>
    public static ResultValidation NotEmpty(string value)
        => !string.IsNullOrEmpty(value) ? ResultValidation.Success() : ResultValidation.Error("Value cannot be empty");

    public static ResultValidation NotWhitespace(string value)
        => !string.IsNullOrWhiteSpace(value) ? ResultValidation.Success() : ResultValidation.Error("Value cannot be whitespace");

    public static Func<string, ResultValidation> MinLength(int min)
        => value => (value?.Length ?? 0) >= min ? ResultValidation.Success() : ResultValidation.Error($"Must be at least {min} characters");

    /// <summary>
    /// Null is measured as length 0, so MinLength(3) fails null and MaxLength passes it. Length
    /// uses inclusive bounds.
    /// </summary>
    public static Func<string, ResultValidation> MaxLength(int max)
        => value => (value?.Length ?? 0) <= max ? ResultValidation.Success() : ResultValidation.Error($"Must be no more than {max} characters");

    public static Func<string, ResultValidation> Length(int min, int max)
        => value => ((value?.Length ?? 0) < min || (value?.Length ?? 0) > max)
            ? ResultValidation.Error($"Length must be between {min} and {max} characters")
            : ResultValidation.Success();

    /// <summary>
    /// Only checks that "@" and "." both appear somewhere; for example, "a.b@c" passes.
    /// </summary>
    public static ResultValidation Email(string value)
        => value?.Contains("@") == true && value?.Contains(".") == true
            ? ResultValidation.Success()
            : ResultValidation.Error("Must be a valid email address");

    /// <summary>
    /// Null is matched as "". IsMatch succeeds on a match anywhere unless the pattern is anchored,
    /// which lets the lookahead patterns in Password test each character class alone.
    /// </summary>
    public static Func<string, ResultValidation> Pattern(string pattern, string message)
        => value => System.Text.RegularExpressions.Regex.IsMatch(value ?? "", pattern)
            ? ResultValidation.Success()
            : ResultValidation.Error(message);

    public static Func<TValue, ResultValidation> Range<TValue>(TValue min, TValue max) where TValue : IComparable<TValue>
    => (value) => value.CompareTo(min) >= 0 && value.CompareTo(max) <= 0
		? ResultValidation.Success()
        : ResultValidation.Error($"Must be between {min} and {max}");

    public static Func<TValue, ResultValidation> Min<TValue>(TValue min) where TValue : IComparable<TValue>
        => (value) => value.CompareTo(min) >= 0
            ? ResultValidation.Success()
            : ResultValidation.Error($"Must be greater than or equal to {min}");

    public static Func<TValue, ResultValidation> Max<TValue>(TValue max) where TValue : IComparable<TValue>
        => (value) => value.CompareTo(max) <= 0
            ? ResultValidation.Success()
            : ResultValidation.Error($"Must be less than or equal to {max}");

    /// <summary>
    /// Compares against DateTime.Now at the moment of the check, so the same value can pass at one
    /// time and fail later.
    /// </summary>
    public static ResultValidation FutureDate(DateTime value)
        => value > DateTime.Now
            ? ResultValidation.Success()
            : ResultValidation.Error("Must be a future date");

    public static ResultValidation PastDate(DateTime value)
        => value < DateTime.Now
            ? ResultValidation.Success()
            : ResultValidation.Error("Must be a past date");

    public static Func<DateTime, ResultValidation> DateRange(DateTime min, DateTime max)
        => value => value >= min && value <= max
            ? ResultValidation.Success()
            : ResultValidation.Error($"Must be between {min:d} and {max:d}");
}

// Common validation patterns
public static class Templates
{
    // Basic string validations
    public static InputRequirement<string> PhoneNumber => InputRequirement<string>.Optional()
        .AddValidation(value => Validators.Pattern(@"^\+?[\d\s-]+$", "Must be a valid phone number")(value));

    /// <summary>
    /// Each template is an expression-bodied property, so every access builds a new requirement.
    /// </summary>
    public static InputRequirement<string> Email => InputRequirement<string>.Optional()
        .AddValidation(value => Validators.Email(value));

    /// <summary>
    /// Required() stops null; NotWhitespace then rejects "" and blank text, which the required test
    /// lets through.
    /// </summary>
    public static InputRequirement<string> NonEmptyText => InputRequirement<string>.Required()
        .AddValidation(value => Validators.NotWhitespace(value));

    // Username validation (common business rules)
    public static InputRequirement<string> Username => InputRequirement<string>.Required()
        .AddValidation(value => Validators.NotWhitespace(value))
        .AddValidation(value => Validators.MinLength(3)(value))
        .AddValidation(value => Validators.MaxLength(20)(value))
        .AddValidation(value => Validators.Pattern(@"^[a-zA-Z0-9_-]+$", "Must contain only letters, numbers, underscore or hyphen")(value));

    // Password validation (common security rules)
    public static InputRequirement<string> Password => InputRequirement<string>.Required()
        .AddValidation(value => Validators.MinLength(8)(value))
        .AddValidation(value => Validators.Pattern(@"(?=.*[A-Z])", "Must contain at least one uppercase letter")(value))
        .AddValidation(value => Validators.Pattern(@"(?=.*[a-z])", "Must contain at least one lowercase letter")(value))
        .AddValidation(value => Validators.Pattern(@"(?=.*[0-9])", "Must contain at least one number")(value))
        .AddValidation(value => Validators.Pattern(@"(?=.*[^A-Za-z0-9])", "Must contain at least one special character")(value));

    // Common numeric validations
    public static InputRequirement<int> Age => InputRequirement<int>.Optional()
        .AddValidation(Validators.Range(0, 120));

    /// <summary>
    /// Because the requirement is Required, 0m fails the required test before Min(0m) is checked.
    /// </summary>
    public static InputRequirement<decimal> Currency => InputRequirement<decimal>.Required()
        .AddValidation(Validators.Min(0m));

    // Common date validations
    public static InputRequirement<DateTime> BirthDate => InputRequirement<DateTime>.Required()
        .AddValidation(Validators.PastDate);
}
