/*
 * Abstract base that gives every model object a settable name.
 */
namespace MAModel
{
    public abstract class MAObject
    {
        protected string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
