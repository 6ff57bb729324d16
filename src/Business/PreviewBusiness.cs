/*
 * Abstract preview base: keeps a mirror flag, leaves CgTemp, its active flag and AddCG to
 * subclasses, and relays video format changes through FireChangeVideoFormatIndex.
 */
namespace MControls.Business
{
    public abstract class PreviewBusiness
    {
        public bool IsMirror { get; set; }

        public abstract MLCHARGENLib.CoMLCharGen CgTemp { get; }
        public abstract bool CgIsActive { get; set; }


        public delegate void PreviewBusinessEventHandler(int arg);

        public event PreviewBusinessEventHandler OnVideoFormatChanged;


        protected PreviewBusiness()
        {
            

        }

        public void FireChangeVideoFormatIndex(int arg)
        {
            // With no subscribers the null-conditional call does nothing.
            OnVideoFormatChanged?.Invoke(arg);
        }

        public abstract void AddCG(bool active);

    }
}
