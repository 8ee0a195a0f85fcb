/*
 * Turns the text of a number box into a typed value and reports whether the text failed to parse
 * or broke a range rule. ValidationCandidate bundles the text, an optional message and an optional
 * predicate. Validate parses first and applies the rule second, and the result carries the value
 * only when both steps pass. Only int and double are supported.
 */
using System;
using Galdalor.Sesam.HydroMesh.IO;

namespace HydroMeshSetup.Controls;

/// <summary>
/// A text to validate, the message shown when it fails and the rule its value must keep.
/// </summary>
public class ValidationCandidate<T>
{
    public ValidationCandidate(string text, string errorMessage, Predicate<T> rule)
    {
        Text = text;
        ErrorMessage = errorMessage;
        Rule = rule;
    }

    public string Text { get; }

    public string ErrorMessage { get; }

    public Predicate<T> Rule { get; }
}

public class ValidationResult<T>
{
    public ValidationResult(T committedValue, ErrorType error, string errorMessage)
    {
        CommittedValue = committedValue;
        Error = error;
        ErrorMessage = errorMessage;
    }

    /// <summary>
    /// Valid only when no error was recorded. CommittedValue is default(T) in every failing case.
    /// </summary>
    public bool IsValid => Error == ErrorType.None;

    public T CommittedValue { get; }

    public ErrorType Error { get; }

    public string ErrorMessage { get; }
}

/// <summary>
/// Parses int or double text in the invariant culture and checks the candidate's rule.
/// </summary>
public static class ValidationHelper
{
    public static ValidationResult<T> Validate<T>(string text)
    {
        return Validate(new ValidationCandidate<T>(text, null, null));
    }

    public static ValidationResult<T> Validate<T>(ValidationCandidate<T> candidate)
    {
        // A custom message replaces both the format message and the range message. Without one,
        // the text itself is quoted, so "abc" gives 'abc' is not a valid number.
        if (!TryParse(candidate.Text, out T value))
            return new ValidationResult<T>(default, ErrorType.IncorrectFormat, candidate.ErrorMessage ?? string.Format("'{0}' is not a valid number", candidate.Text));
        // The rule sees the parsed value, not the text. A null rule accepts any number that
        // parses.
        if (candidate.Rule != null && !candidate.Rule(value))
            return new ValidationResult<T>(default, ErrorType.IncorrectRange, candidate.ErrorMessage ?? string.Format("{0} is out of range", candidate.Text));
        return new ValidationResult<T>(value, ErrorType.None, string.Empty);
    }

    private static bool TryParse<T>(string text, out T value)
    {
        bool ok;
        object parsed;
        if (typeof(T) == typeof(int))
        {
            ok = ParserHelper.TryParseInt(text, out int i);
            parsed = i;
        }
        else if (typeof(T) == typeof(double))
        {
            ok = ParserHelper.TryParseDouble(text, out double d);
            parsed = d;
        }
        else
        {
            // Any other type argument throws instead of returning false, so callers must use int
            // or double.
            throw new NotSupportedException(typeof(T).Name);
        }
        // Boxing into object lets each branch's value be cast to T. The cast succeeds because T
        // was matched exactly above.
        value = ok ? (T)parsed : default;
        return ok;
    }
}
