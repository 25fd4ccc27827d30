// Replacement of the NUnitLite Unity runner: runs the NUnit [Test] methods of the loaded assemblies and logs the results.
using System;
using System.Linq;
using System.Reflection;
using NUnit.Framework;
using UnityEngine;

public static class NUnitLiteUnityRunner
{
    public static void RunTests()
    {
        int passed = 0, failed = 0, ignored = 0;
        BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            if (assembly.IsDynamic || !assembly.GetReferencedAssemblies().Any(a => a.Name == "nunit.framework"))
            {
                continue;
            }
            foreach (Type type in assembly.GetTypes())
            {
                MethodInfo[] methods = type.GetMethods(flags);
                MethodInfo[] tests = methods.Where(m => m.IsDefined(typeof(TestAttribute), true) && m.GetParameters().Length == 0).ToArray();
                if (!type.IsClass || type.IsAbstract || tests.Length == 0)
                {
                    continue;
                }
                MethodInfo[] setUps = methods.Where(m => m.IsDefined(typeof(SetUpAttribute), true)).ToArray();
                MethodInfo[] tearDowns = methods.Where(m => m.IsDefined(typeof(TearDownAttribute), true)).ToArray();
                object fixture = type.IsSealed && type.IsAbstract ? null : Activator.CreateInstance(type);
                foreach (MethodInfo test in tests)
                {
                    string name = type.FullName + "." + test.Name;
                    try
                    {
                        foreach (MethodInfo setUp in setUps)
                        {
                            Call(setUp, fixture);
                        }
                        Call(test, fixture);
                        passed++;
                        Debug.Log("[NUnit] Passed " + name);
                    }
                    catch (SuccessException)
                    {
                        passed++;
                        Debug.Log("[NUnit] Passed " + name);
                    }
                    catch (Exception e) when (e is IgnoreException || e is InconclusiveException)
                    {
                        ignored++;
                        Debug.LogWarning("[NUnit] Ignored " + name + ": " + e.Message);
                    }
                    catch (Exception e)
                    {
                        failed++;
                        Debug.LogError("[NUnit] Failed " + name + ": " + e.Message);
                    }
                    finally
                    {
                        foreach (MethodInfo tearDown in tearDowns)
                        {
                            Call(tearDown, fixture);
                        }
                    }
                }
            }
        }
        Debug.Log("[NUnit] " + (passed + failed + ignored) + " tests: " + passed + " passed, " + failed + " failed, " + ignored + " ignored");
    }

    static void Call(MethodInfo method, object fixture)
    {
        try
        {
            method.Invoke(method.IsStatic ? null : fixture, null);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }
}
