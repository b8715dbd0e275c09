/*
 * Abstract AleMember entity whose ToString joins its Ein and CompanyName values with a dash,
 * falling back to the base text if reading them throws.
 */
namespace VelriNix.Prototypes
{
    public abstract class AleMember : Entity
    {
        public override string EntityName
        {
            get
            {
                return "AleMember";
            }
        }

        public override string ToString()
        {
            try
            {
                return Get<string>("Ein") + "-" + Get<string>("CompanyName");
            }
            catch
            {
                return base.ToString();
            }
        }
    }
}
