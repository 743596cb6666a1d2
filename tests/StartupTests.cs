/*
 * Tests Module1's start-up state, its exit-function list and its reference-counted lock.
 * RunInNewDomain gives its AppDomain the test assembly's folder as ApplicationBase, runs a
 * callback there, reads back the "result" data slot, and by default unloads the domain. Static
 * fields belong to each domain, so the callbacks report through SetData, or through a process-wide
 * environment variable when the count must outlive the domain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public unsafe class StartupTests
{
  // Tear-down runs in a domain of its own, so this one keeps its module state.
  private static object RunInNewDomain(CrossAppDomainDelegate callback, bool unload = true)
  {
    AppDomain domain = AppDomain.CreateDomain("module", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(StartupTests).Assembly.Location) });
    domain.DoCallBack(callback);
    object result = domain.GetData("result");
    if (unload)
      AppDomain.Unload(domain);
    return result;
  }

  /// <summary>
  /// Each domain has its own copy of this list, so callbacks run in a new domain fill that domain's
  /// list.
  /// </summary>
  private static readonly List<int> ran = new List<int>();

  private static void First() => ran.Add(1);
  private static void Second() => ran.Add(2);
  private static void Many() => ran.Add(0);

  [Fact]
  public void LoadingTheLibraryInitializesTheModule()
  {
    // In the test domain, loading the library initialized the module exactly once.
    Assert.True(Module1.GetInitializedFlag());
    Assert.Equal(1, Module1.initializationCount);
    Assert.False(Module1.IsInitializationNeeded());
    Assert.True(Module1.__onexitbegin_m != null);
    Assert.True(Module1.__onexitbegin_app_domain != null);
    Assert.True(Module1.IsLockInitialized());
  }

  private static void AddExitFunctionsAndExit()
  {
    // A 16-byte facet node with a null next link and an 8-byte payload. " tidy" is reported only
    // if exit processing leaves facetNodes null.
    var node = (std._Fac_node*) Module1.@new(16UL);
    *(void**) node = null;
    *((void**) node + 1) = Module1.@new(8UL);
    Module1.facetNodes = node;
    // Forty entries go in before First and Second, so the list holds many functions when it runs.
    for (int index = 0; index < 40; ++index)
      Module1._atexit_m(&Many);
    Module1._atexit_m(&First);
    Module1._atexit_m(&Second);
    // Both exit paths are called, and the expected output shows each function ran only once.
    Module1.ExitCallback(null);
    Module1._exit_callback();
    AppDomain.CurrentDomain.SetData("result", string.Join(",", ran) + (Module1.facetNodes == null ? " tidy" : ""));
  }

  [Fact]
  public void ExitCallbackRunsEachExitFunctionOnceLastFirst()
  {
    // Forty zeros joined by commas follow "2,1", since exit functions run in the reverse of
    // registration order.
    Assert.Equal("2,1," + string.Join(",", new int[40]) + " tidy", RunInNewDomain(AddExitFunctionsAndExit));
  }

  /// <summary>
  /// Environment variables are process-wide, so the "x" appended here survives the domain's unload.
  /// </summary>
  private static void CountUnload() => Environment.SetEnvironmentVariable("OC12_UNLOADS", Environment.GetEnvironmentVariable("OC12_UNLOADS") + "x");

  private static void RegisterUnloadCounter()
  {
    Module1._atexit_m(&CountUnload);
  }

  private static void UnloadTwice()
  {
    Module1._atexit_m(&CountUnload);
    Module1.DomainUnload(null, EventArgs.Empty);
    Module1.DomainUnload(null, EventArgs.Empty);
  }

  [Fact]
  public void UnloadingADomainRunsDomainUnloadOnce()
  {
    Environment.SetEnvironmentVariable("OC12_UNLOADS", null);
    // The real unload of the domain runs the counter once.
    RunInNewDomain(RegisterUnloadCounter);
    Assert.Equal("x", Environment.GetEnvironmentVariable("OC12_UNLOADS"));
    Environment.SetEnvironmentVariable("OC12_UNLOADS", null);
    // Two explicit DomainUnload calls plus the real unload still append a single "x".
    RunInNewDomain(UnloadTwice);
    Assert.Equal("x", Environment.GetEnvironmentVariable("OC12_UNLOADS"));
  }

  private static void LockReferences()
  {
    // All references are dropped first, so the lock starts out freed.
    while (Module1.lockRefCount > 0)
      Module1.RemoveLockReference();
    bool freed = !Module1.IsLockInitialized();
    Module1.AddLockReference();
    bool created = Module1.IsLockInitialized() && Module1.lockRefCount == 1;
    Module1.RemoveLockReference();
    // Stores whether the lock was freed, then created with one reference, then freed again.
    AppDomain.CurrentDomain.SetData("result", freed && created && !Module1.IsLockInitialized());
  }

  [Fact]
  public void LockObjectLivesWhileItHasReferences()
  {
    Assert.Equal(true, RunInNewDomain(LockReferences));
  }
}
