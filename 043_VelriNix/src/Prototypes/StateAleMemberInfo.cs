/*
 * Abstract entity reporting StateAleMemberInfo as its name; ToString gives the StateCode value, a
 * dash and EntityId, or the base text if reading the code throws.
 */
namespace VelriNix.Prototypes
{
    public abstract class StateAleMemberInfo : Entity
    {
        public override string EntityName
        {
            get
            {
                return "StateAleMemberInfo";
            }
        }

        public StateAleMemberInfo()
        {
            
        }

        public override string ToString()
        {
            try
            {
                return Get<string>("StateCode") + "-" + EntityId;
            }
            catch
            {
                return base.ToString();
            }
        }
    }
}
