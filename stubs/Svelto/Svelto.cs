// Replacement of Svelto.Tasks: the chain-link interface and the WWW wait enumerator that World.cs uses.
using System.Collections;
using UnityEngine;

namespace Svelto.Tasks
{
    /// <summary>
    /// Yields until the download is done.
    /// </summary>
    public class WWWEnumerator : IEnumerator
    {
        private readonly WWW www;

        public WWWEnumerator(WWW www)
        {
            this.www = www;
        }

        public object Current
        {
            get { return www; }
        }

        public bool MoveNext()
        {
            return !www.isDone;
        }

        public void Reset()
        {
        }
    }
}

namespace Svelto.Tasks.Experimental
{
    /// <summary>
    /// A task that receives the chain's shared token before it runs.
    /// </summary>
    public interface IChainLink<T>
    {
        T token { set; }
    }
}
