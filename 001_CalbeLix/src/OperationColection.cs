using System.Collections;

namespace Dalrilin
{
    /// <summary>
    /// Länk mellan menyrad och operationer
    /// </summary>
    public class OperationColection : CollectionBase
    {
        /// <summary>
        /// Held boxed in the list, so reads return copies.
        /// </summary>
        private struct Operation
        {
            public string OpName;
            public OpFunction func;
            public bool[] VisibilityTab;
        }

        public virtual void Add(string Name, OpFunction OperationHandler, bool[] VisibilityTab)
        {
            Operation op = new Operation();
            op.OpName = Name;
            op.func = OperationHandler;
            op.VisibilityTab = VisibilityTab;

            List.Add(op);
        }

        /// <summary>
        /// Linear search, so with duplicate names the first added wins. An unknown name throws
        /// DalrilinException.
        /// </summary>
        public virtual OpFunction this[string Name]
        {
            get
            {
                foreach (Operation op in this)
                {
                    if (op.OpName == Name)
                    {
                        return op.func;
                    }
                }

                throw new DalrilinException("Operaton not found");
            }
        }

        /// <summary>
        /// Returns a bool[] where the Op i present or not on Flik j (true/false).
        /// </summary>
        /// <param name="n">flikens nummer</param>
        /// <returns>bool[] med en bool för varje operation</returns>
        public bool[] GetVisibilityTab(int n)
        {
            // Every operation's VisibilityTab must have more than n entries, or this throws.
            // Entries follow the order the operations were added.
            bool[] tabs = new bool[this.Count];

            for (int i = 0; i < this.Count; i++)
            {
                tabs[i] = ((Operation)(List[i])).VisibilityTab[n];
            }

            return tabs;
        }
    }
}
