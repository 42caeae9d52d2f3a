using System.Threading;
using System.Windows.Forms;

namespace Facilities.Caches
{
    /// <summary>
    /// What every cache has: the loading flag its readers wait on and a version computed from the
    /// rows it holds.
    /// </summary>
    public abstract class CacheBase
    {
        protected bool carregando;
        protected int versao;

        public int Versao { get { return versao; } }

        public abstract void Carrega();

        public abstract void CalculaVersao();

        /// <summary>
        /// Loads under the wait cursor unless already loaded, and waits while a load runs.
        /// </summary>
        protected void AguardaCarregamento(bool carregado)
        {
            if (carregado && !carregando)
                return;

            Application.UseWaitCursor = true;
            if (!carregando)
                Carrega();
            while (carregando)
                Thread.Sleep(100);
            Application.UseWaitCursor = false;
        }

        public virtual void Reinicia()
        {
            Carrega();
        }
    }
}
