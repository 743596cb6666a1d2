using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// The module's start and unload: the module initializer, the initialization stages, the two exit
// lists and the module lock.
internal unsafe partial class Module1
{
  internal static void* __onexitbegin_m;
  internal static void* __onexitend_m;
  internal static ulong __exit_list_size_m;
  internal static std._Fac_node* facetNodes;
  internal static bool perProcessInitialized;
  internal static bool nativeInitialized;
  internal static bool nativeStartedHere;
  internal static int initializationCount;
  // No native DllMain runs for this module, so its reason stays "none".
  internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
  internal static __scrt_native_startup_state __scrt_current_native_startup_state;

  // Mono runs a module initializer only in the first app domain that loads the module; in the
  // others the first use of Module1 starts the module.
  static Module1()
  {
    Module1.InitializeModule();
  }

  [ModuleInitializer]
  internal static void InitializeModule()
  {
    if (Module1.initializedFlag != 0)
      return;
    CrtImplementationDetails.LanguageSupport languageSupport;
    Module1.LanguageSupportConstruct(&languageSupport);
    try
    {
      Module1.LanguageSupportInitialize(&languageSupport);
    }
    finally
    {
      Module1.LanguageSupportDestroy(&languageSupport);
    }
  }

  // This module has a per-process part (the process exit list and the facet cleanup) and a
  // native part (the C runtime).
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool HasPerProcessPart()
  {
    return true;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool HasNativePart()
  {
    return true;
  }

  internal static void RunDefaultDomainCallback()
  {
    // The callback does no work, so it runs in the domain that asks for it.
    Module1.DefaultDomainCallback((void*) null);
  }

  internal static void InitializeStages(CrtImplementationDetails.LanguageSupport* self)
  {
    if (!AppDomain.CurrentDomain.IsDefaultAppDomain() && Module1.IsInitializationNeeded())
      Module1.InitializeDefaultAppDomain(self);
    // Each stage runs once; its message names it while it runs.
    Module1.SetGcRootString((gcroot*) self, "The module failed to load while starting its C runtime.\n");
    if (Module1.HasNativePart() && Module1.progressNative == CrtImplementationDetails.Progress.NotStarted)
    {
      Module1.progressNative = CrtImplementationDetails.Progress.Started;
      if (Module1.__scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized)
      {
        Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.initialized;
        Module1.nativeStartedHere = true;
      }
      Module1.nativeInitialized = true;
      Module1.progressNative = CrtImplementationDetails.Progress.Finished;
    }
    Module1.SetGcRootString((gcroot*) self, "The module failed to load while setting up its process exit list.\n");
    if (Module1.HasPerProcessPart() && Module1.progressPerProcess == CrtImplementationDetails.Progress.NotStarted)
    {
      Module1.progressPerProcess = CrtImplementationDetails.Progress.Started;
      Module1._initatexit_m();
      Module1.RegisterFacetCleanup();
      Module1.perProcessInitialized = true;
      Module1.progressPerProcess = CrtImplementationDetails.Progress.Finished;
    }
    Module1.SetGcRootString((gcroot*) self, "The module failed to load while setting up its app domain exit list.\n");
    if (Module1.progressPerAppDomain == CrtImplementationDetails.Progress.NotStarted)
    {
      Module1.progressPerAppDomain = CrtImplementationDetails.Progress.Started;
      Module1._initatexit_app_domain();
      Module1.progressPerAppDomain = CrtImplementationDetails.Progress.Finished;
    }
    Module1.initializedFlag = 1;
    Module1.InitializeUninitializer(self);
  }

  internal static void UninitializeProcess()
  {
    Module1.ExitCallback((void*) null);
  }

  internal static int _atexit_m(delegate*<void> func)
  {
    int num = -1;
    if (Module1.__onexitbegin_m != (void*) null && Module1.TryEnterLock())
    {
      try
      {
        void** first = (void**) Module1.DecodePointer(Module1.__onexitbegin_m);
        void** last = (void**) Module1.DecodePointer(Module1.__onexitend_m);
        ulong count = (ulong) (last - first);
        // A full list doubles.
        if (count == Module1.__exit_list_size_m)
        {
          first = (void**) Marshal.ReAllocHGlobal(new IntPtr((void*) first), new IntPtr((long) (count * 16UL))).ToPointer();
          last = first + count;
          Module1.__exit_list_size_m = count * 2UL;
          Module1.__onexitbegin_m = Module1.EncodePointer((void*) first);
        }
        *last = (void*) func;
        Module1.__onexitend_m = Module1.EncodePointer((void*) (last + 1));
        num = 0;
      }
      finally
      {
        Module1.ExitLock();
      }
    }
    return num;
  }

  internal static void _exit_callback()
  {
    Module1.RunExitList(Module1.__onexitbegin_m, Module1.__onexitend_m);
    Module1.__onexitbegin_m = (void*) null;
    Module1.__onexitend_m = (void*) null;
  }

  internal static void _app_exit_callback()
  {
    Module1.RunExitList(Module1.__onexitbegin_app_domain, Module1.__onexitend_app_domain);
    Module1.__onexitbegin_app_domain = (void*) null;
    Module1.__onexitend_app_domain = (void*) null;
  }

  // Runs an exit list from its encoded begin and end, last added first, then frees it and gives
  // back the lock reference that its set-up took.
  internal static void RunExitList(void* begin, void* end)
  {
    if (begin == (void*) null)
      return;
    void** first = (void**) Module1.DecodePointer(begin);
    void** last = (void**) Module1.DecodePointer(end);
    while (last > first)
    {
      --last;
      ((delegate*<void>) *last)();
    }
    Marshal.FreeHGlobal(new IntPtr((void*) first));
    Module1.ReleaseLock();
  }

  internal static void TidyFacetsAtExit()
  {
    std._Fac_tidy_reg_t facTidyRegT;
    Module1.TidyFacets(&facTidyRegT);
  }

  internal static void FacetNodeDestroy(std._Fac_node* self)
  {
    // A node is the next node and its facet, which goes with it.
    Module1.delete(*(void**) ((byte*) self + 8));
  }

  internal static void StoreLockObject(object value)
  {
    Module1.lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
  }

  internal static object GetLockObject()
  {
    ValueType lockHandle = Module1.GetLockHandle();
    if (lockHandle == null)
      return (object) null;
    return ((GCHandle) lockHandle).Target;
  }

  internal static void FreeLockObject()
  {
    ValueType lockHandle = Module1.GetLockHandle();
    if (lockHandle == null)
      return;
    ((GCHandle) lockHandle).Free();
    Module1.lockHandle = (void*) null;
  }
}
