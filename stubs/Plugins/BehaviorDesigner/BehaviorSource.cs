// Stand-in for Behavior Designer's BehaviorSource: the tasks and variables of one tree.
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorSource
    {
        public Task RootTask;

        public List<SharedVariable> Variables = new List<SharedVariable>();
    }
}
