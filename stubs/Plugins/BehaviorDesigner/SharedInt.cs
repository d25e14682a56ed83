// Stand-in for Behavior Designer's SharedInt: a shared int.
namespace BehaviorDesigner.Runtime
{
    public class SharedInt : SharedVariable<int>
    {
        public static implicit operator SharedInt(int value)
        {
            SharedInt variable = new SharedInt();
            variable.Value = value;
            return variable;
        }
    }
}
