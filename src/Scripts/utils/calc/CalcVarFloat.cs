/*
 * Float value that pushes every change to the rules that depend on it, so derived values update at
 * once.
 */
using System.Collections.Generic;
using ni.utils.str;

namespace ni.utils.calc
{
    public class CalcVarFloat
    {
        private readonly Str myName;
        private float myValue;

        // the rules that have this value as a source
        internal readonly List<CalcRule> myRules = new List<CalcRule>();

        public CalcVarFloat(Str name)
        {
            myName = name;
        }

        public float getValue()
        {
            return myValue;
        }

        public float asFloat()
        {
            return myValue;
        }

        public void setValue(float value)
        {
            myValue = value;
            // This runs even when the value is unchanged, and each rule may set further values, so
            // one call can cascade through a chain of rules.
            foreach (CalcRule rule in myRules)
            {
                rule.calculate();
            }
        }
    }
}
