/*
 * Loads a WWW request as a chainable task: enumeration waits for the download, logs each response
 * header value, then increments the token's counter, so token must be set before enumerating.
 */
using System.Collections;
using UnityEngine;
using Svelto.Tasks;
using Svelto.Tasks.Experimental;

class SomeData
{
    public int justForTest;
}

class LoadSomething:IEnumerable, IChainLink<SomeData>
{
    public LoadSomething(WWW www)
    {
        _www = www;
    }

    public SomeData token { private get; set; }

    public IEnumerator GetEnumerator()
    {
        yield return new WWWEnumerator(_www);

        foreach (string n in _www.responseHeaders.Values)
        {
            Debug.Log(n);
        }

        token.justForTest++;
    }

    WWW _www;
}
