/*
 * Keeps one derived value up to date. The rule registers itself with each source CalcVarFloat, and
 * any source's setValue calls calculate. Calculate writes the delegate's result into the target,
 * whose own setValue passes the change on to rules further down.
 */
using System;
using System.Collections.Generic;
using ni.utils.str;

namespace ni.utils.calc
{
    public class CalcRule
    {
        /// <summary>
        /// This must be set before calculate first runs, because invoking a null delegate throws
        /// NullReferenceException.
        /// </summary>
        public Func<float> delegateCalcFunction;

        private readonly Str myName;
        private readonly CalcVarFloat myTarget;
        private readonly List<CalcVarFloat> mySourceValues = new List<CalcVarFloat>();

        public CalcRule(Str name, CalcVarFloat target)
        {
            myName = name;
            myTarget = target;
        }

        public void addSourceValue(CalcVarFloat source, bool calculateNow)
        {
            mySourceValues.Add(source);
            source.myRules.Add(this);
            if (calculateNow)
            {
                calculate();
            }
        }

        public List<CalcVarFloat> getSourceValues()
        {
            return mySourceValues;
        }

        /// <summary>
        /// Unhooks the rule from every source so later changes stop reaching the target; the source
        /// list itself is kept.
        /// </summary>
        public void removeRule()
        {
            foreach (CalcVarFloat source in mySourceValues)
            {
                source.myRules.Remove(this);
            }
        }

        internal void calculate()
        {
            myTarget.setValue(delegateCalcFunction());
        }
    }
}
