/*
 * Base class for scenario commands. Each subclass supplies its id and whether it blocks; Start
 * runs once and Update is polled until it returns true, and Release tears down. Parse marks
 * blocking commands in their parameter dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Scenario
{
    public abstract class ScenarioMethod
    {
        public abstract string GetID();
        protected abstract bool IsBlockMethod();

        public virtual void Start(JobContext context) { }
        /// <summary>
        /// By default a command finishes on its first Update.
        /// </summary>
        public virtual bool Update(JobContext context) { return true; }
        public void Parse(Dictionary<string, string> dic, string job)
        {
            // An explicit block value in the data wins, so block="false" lets a blocking command
            // run without blocking.
            if (IsBlockMethod() && !dic.Keys.Contains("block"))
                dic.Add("block", "true");
        }
        public virtual void Release() { }

        protected class Util
        {
            private static Util instance;
            /// <summary>
            /// Created lazily on first access, and the private constructor keeps it the only
            /// instance.
            /// </summary>
            public static Util Instance
            {
                get
                {
                    if (instance == null)
                        instance = new Util();

                    return instance;
                }
            }
            private Util() { }
        }
    }
}
