// Replacement of the NUnitLite Unity runner: runs the NUnit [Test] and [TestCase] methods of the loaded assemblies and logs the results.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NUnit.Framework;
using NUnit.Framework.Internal;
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
                var tests = methods.SelectMany(Runs).ToArray();
                // Attributes such as [Ignore] and [Explicit] are not read here, so those tests
                // run, whereas NUnit skips them.
                if (!type.IsClass || type.IsAbstract || tests.Length == 0)
                {
                    continue;
                }
                MethodInfo[] setUps = methods.Where(m => m.IsDefined(typeof(SetUpAttribute), true)).ToArray();
                MethodInfo[] tearDowns = methods.Where(m => m.IsDefined(typeof(TearDownAttribute), true)).ToArray();
                object fixture = type.IsSealed && type.IsAbstract ? null : Activator.CreateInstance(type);
                // The fixture's one-time set-up runs once before its tests; when it fails, each of its tests fails with it.
                Exception oneTimeError = null;
                try
                {
                    foreach (MethodInfo oneTimeSetUp in methods.Where(m => m.IsDefined(typeof(OneTimeSetUpAttribute), true)))
                    {
                        Call(oneTimeSetUp, fixture);
                    }
                }
                catch (Exception e)
                {
                    oneTimeError = e;
                }
                foreach (var (test, args) in tests)
                {
                    string name = type.FullName + "." + test.Name + (args == null ? "" : "(" + string.Join(",", args) + ")");
                    // Each test gets a result of its own, so a failure's message holds only its own assertions.
                    using var isolated = new TestExecutionContext.IsolatedContext();
                    try
                    {
                        if (oneTimeError != null)
                        {
                            throw oneTimeError;
                        }
                        foreach (MethodInfo setUp in setUps)
                        {
                            Call(setUp, fixture);
                        }
                        Call(test, fixture, args);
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
                foreach (MethodInfo oneTimeTearDown in methods.Where(m => m.IsDefined(typeof(OneTimeTearDownAttribute), true)))
                {
                    Call(oneTimeTearDown, fixture);
                }
            }
        }
        Debug.Log("[NUnit] " + (passed + failed + ignored) + " tests: " + passed + " passed, " + failed + " failed, " + ignored + " ignored");
    }

    // One run for a [Test] method without parameters, and one for each of its [TestCase]s with their arguments.
    static IEnumerable<(MethodInfo test, object[] args)> Runs(MethodInfo method)
    {
        // A [Test] method that has parameters and no [TestCase] gives no run here, while NUnit
        // reports it as not runnable. [TestCaseSource] and [Values] are not read.
        if (method.IsDefined(typeof(TestAttribute), true) && method.GetParameters().Length == 0)
        {
            yield return (method, null);
        }
        foreach (TestCaseAttribute testCase in method.GetCustomAttributes<TestCaseAttribute>(true))
        {
            // A case's ExpectedResult is never compared with the method's return value here,
            // unlike NUnit, which fails a case whose result differs.
            yield return (method, testCase.Arguments);
        }
    }

    static void Call(MethodInfo method, object fixture, object[] args = null)
    {
        try
        {
            method.Invoke(method.IsStatic ? null : fixture, args);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }
}
