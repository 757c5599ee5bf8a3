using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.DataTypes;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Utils.Eval
{
    /// <summary>
    /// Marks enum fields as the default, or "unknown", state, which loses to any value without the
    /// mark when two values are compared.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DefaultAttribute : Attribute
    {
    }
    
    /// <summary>
    /// Combines enum values from several conditions by rank; marked default values give way to any
    /// value that is not a default.
    /// </summary>
    public class PriorityEvaluator<TEnum, TContext> : DescribableBase, IEvaluator<TEnum, TContext>
        where TEnum : Enum
    {
        /// <summary>
        /// Stays null when the evaluator is built with the parameterless constructor, so Derive
        /// then throws.
        /// </summary>
        private readonly Func<TContext, TEnum> _condition;

        public PriorityEvaluator(Func<TContext, TEnum> condition, bool highRankWins = true) : this(highRankWins)
        {
            _condition = condition;
        }

        public PriorityEvaluator(TEnum value, bool highRankWins = true): this(highRankWins)
        {
            _condition = _ => value;
        }
        
        /// <summary>
        /// Filled lazily on first use; the filling is not synchronized.
        /// </summary>
        private Dictionary<TEnum, DefaultAttribute> _defaultAttributes = null;
        
        /// <summary>
        /// The other constructors chain here, so each one logs the description before _condition is
        /// set.
        /// </summary>
        public PriorityEvaluator(bool highRankWins = true, LogStrategies? strategy = null)
        {
            if(strategy != null)
                LogStrategy = strategy.Value;
            IHighRankWins = highRankWins;
            this.Log(Describe());
        }
        
        /// <summary>
        /// The new evaluator keeps this evaluator's rank direction but not its log strategy.
        /// </summary>
        public PriorityEvaluator<TEnum, TContext> Constant(TEnum value)
        {
            return new PriorityEvaluator<TEnum, TContext>(_ => value, IHighRankWins);
        }

        public PriorityEvaluator<TEnum, TContext> Conditional(Func<TContext, TEnum> condition)
        {
            return new PriorityEvaluator<TEnum, TContext>(condition, IHighRankWins);
        }

        protected bool IHighRankWins
        {
            get;
        }

        /// <summary>
        /// Enum members without the attribute are assumed to be missing from the map or mapped to
        /// null; both cases give false.
        /// </summary>
        protected bool IsDefault(TEnum value)
        {
            if (_defaultAttributes == null)
            {
                // ToDictionary throws if two enum names share one underlying value, because the
                // keys would be duplicates.
                _defaultAttributes = EnumUtils.GetAllEnumAttrs<TEnum, DefaultAttribute>(false).ToList().ToDictionary(x => x.Item1, x => x.Item2);
            }

            if (_defaultAttributes.TryGetValue(value, out var attr))
                return attr != null;
            return false;
        }
        
        /// <summary>
        /// Derive the winning value out of two values, one of wich can be "Unknown" (in terms if not default).
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        public TEnum Compare(TEnum a, TEnum b)
        {
            // The default(TEnum) set here is always overwritten by one of the branches.
            var newval = default(TEnum);
            bool defaultA = IsDefault(a);
            bool defaultB = IsDefault(b);
            // When exactly one side is a default, the other side wins whatever the ranks are.
            if (defaultA && !defaultB)
                newval = b;
            else if (!defaultA && defaultB)
                newval = a;
            else if (IHighRankWins)
            {
                newval = CompareByRank(a, b);
            }
            else
            {
                // Swapping the arguments makes the lower value win, and on a tie the result is a.
                newval = CompareByRank(b, a);
            }
            // logging
            Log($"Comparing {a} and {b}: Result is {newval}");
            return newval;
        }

        public override string Describe(LangEnum lang = LangEnum.el, DescriptionStyles style = DescriptionStyles.Default, bool onlyWithValue = false)
        {
            return new []
            {
                typeof(TEnum).Name + " evaluator specs:", "Enum type: " + typeof(TEnum).Name, $"{(IHighRankWins ? "(Higher rank wins)" : "(Lower rank wins)")}",
            }.ToTextLines();
        }

        /// <summary>
        /// Derive the winning value out of two values, one of wich can be "Unknown", by just comparing the enum underlying value
        /// </summary>
        protected TEnum CompareByRank(TEnum a, TEnum b)
        {
            // Convert.ToInt32 overflows on enums whose underlying values do not fit in an int.
            int am = Convert.ToInt32(a);
            int bm = Convert.ToInt32(b);
            // On a tie the second argument is returned.
            return am > bm ? a : b; // Right side (b)
        }
        
        /// <summary>
        /// Provide this evaluator with a certain context and evaluate the state value item using that context.
        /// </summary>
        private TEnum EvaluateInternal(TContext context) => _condition.Invoke(context); 

        /// <summary>
        /// Throws InvalidCastException if other is not a PriorityEvaluator, because its private
        /// delegate is needed.
        /// </summary>
        public IEvaluator<TEnum, TContext> Evaluate(IEvaluator<TEnum, TContext> other)
        {
            // create a new evaluator with a complex "evaluare"
            return new PriorityEvaluator<TEnum, TContext>(context =>
            {
                var left = EvaluateInternal(context);
                var right = ((PriorityEvaluator<TEnum, TContext>)other).EvaluateInternal(context);
                // Uses this evaluator's rank direction, not the direction of other.
                return Compare(left, right); // resolve defaults and compare by rank
            });
        }

        public TEnum Derive(TContext context) => EvaluateInternal(context);

    }
}
