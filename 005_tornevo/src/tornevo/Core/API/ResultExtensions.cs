/*
 * Extension methods for chaining and unwrapping Result values. Then runs the next step only when
 * the previous result is Finished, carries the items forward otherwise, and turns a thrown
 * exception into an error result. ToResult, AsProgressTask, OnError and ReturnOrLog convert
 * between plain values, delegates and results.
 */
using System;
using System.Threading.Tasks;
using tornevo.Core.ORM.Model;



#pragma warning disable CS8603,CS8601,CS8602,CS8714,CS8620,CS8619,CS8631,CS8600,CS8604

namespace tornevo.Core.API;

public static class ResultExtensions
{
    public delegate Result<F> ResultDel<F>();


    /// <summary>
    /// A non-null value that is not a Result, or a Finished Result, becomes Object, so a finished
    /// Result is stored whole. An unfinished Result has its items merged in, and a null value adds
    /// a generic "Error".
    /// </summary>
    public static Result<F> ToResult<F>(this Func<F> func)
    {
        Result innerResult = null;
        var result = new Result<F>();
        var obj = func();

        if (obj != null)
        {
            innerResult = obj as Result;

            if (innerResult == null || innerResult.Finished)
            {
                result.Object = obj;
                return result;
            }
        }

        if (innerResult != null)
        {
            result.MergeItems(innerResult);
        }
        else
        {
            result.AddError("Error");
        }

        return result;
    }


    public static Result<TOut> Then<TIn, TOut>(this Result<TIn> result, Func<TIn, TOut> func)
    {
        if (!result.Finished)
        {
            // Carries the failed items forward, and Object keeps its default.
            return new Result<TOut> { Items = result.Items };
        }

        try
        {
            var output = func(result.Object);
            return new Result<TOut> { Object = output };
        }
        catch (Exception ex)
        {
            var errorResult = new Result<TOut>();
            errorResult.AddException(ex);
            return errorResult;
        }
    }


    public static Result<TOut> Then<TIn, TOut>(this Result<TIn> result, Func<TIn, Result<TOut>> func)
    {
        if (!result.Finished)
        {
            return new Result<TOut> { Items = result.Items };
        }

        try
        {
            Result<TOut> outputResult = func(result.Object);

            // An unfinished output is rebuilt with only its items, so any Object it held is
            // dropped.
            if (!outputResult.Finished)
            {
                return new Result<TOut> { Items = outputResult.Items };
            }

            return outputResult;
        }
        catch (Exception ex)
        {
            var errorResult = new Result<TOut>();
            errorResult.AddException(ex);
            return errorResult;
        }
    }


    public static async Task<Result<TOut>> Then<TIn, TOut>(this Task<Result<TIn>> resultTask,
        Func<TIn, Result<TOut>> func)
    {
        var result = await resultTask;

        if (!result.Finished)
        {
            return new Result<TOut> { Items = result.Items };
        }

        try
        {
            var outputResult = func(result.Object);

            if (!outputResult.Finished)
            {
                return new Result<TOut> { Items = outputResult.Items };
            }

            return outputResult;
        }
        catch (Exception ex)
        {
            var errorResult = new Result<TOut>();
            errorResult.AddException(ex);
            return errorResult;
        }
    }


    public static ProgressTask<T> AsProgressTask<T>(this Func<Result<T>> func) where T : class
    {
        var pt = new ProgressTask<T>(o =>
        {
            var res = func();
            // Throwing the first error's message makes the progress task fault instead of
            // returning a value.
            if (!res.Finished) throw new Exception(res.GetFirstError.Message);
            return res.Object;
        });
        pt.Task.ConfigureAwait(false);
        return pt;
    }


    public static Result<T> OnError<T>(this Result<T> result, Action<ResultItem> errorHandler)
    {
        if (!result.Finished)
        {
            errorHandler(result.GetFirstError);
        }

        return result;
    }

    public static T ReturnOrLog<T>(this Result<T> result, Action<Result> logAction = null) where T : class
    {
        if (result.Finished)
        {
            return result.Object;
        }
        else
        {
            // A null logAction falls back to Log.DefaultLogAction; a failed result always yields
            // null.
            logAction = logAction ?? Log.DefaultLogAction;
            logAction(result);
            return null;
        }
    }
}
