/*
 * Serves one request to a management module: it reads two named arguments from the request, has
 * the response builder run four setup calls, then writes one entry per item of a reflected query
 * result. The constructor registers the two argument definitions in a collection owned by the base
 * class, and HandleRequest walks that same collection to pull the values back out, so both must
 * agree on the two static names. WriteEntries gets an instance, a session and an assembly, invokes
 * a query, filters each item against a list split from the first argument, and computes display
 * text. How the text is computed depends on the second argument. Dynamic call sites are built on
 * first use and cached in a nested static class shared by every instance.
 */
namespace DraroTec.ManagementEndpoint.Module.VMware
{
  using CytaTro.Server.DraroTec;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Linq;
  using System.Linq.Expressions;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using Microsoft.CSharp.RuntimeBinder;

  /// <summary>
  /// Request handler whose two accepted arguments are keyed by the static names below. Per-request
  /// values live only in locals, so instances keep no request state between calls.
  /// </summary>
  internal sealed class PageEditorEditorTable : EditorEditorEditorTable
  {
    /// <summary>
    /// Set once by the static constructor. The constructor uses these names to register the
    /// arguments, and HandleRequest uses them to match the arguments back up, so both sides see the
    /// same value.
    /// </summary>
    private static readonly string firstArgumentName;
    private static readonly string secondArgumentName;

    /// <summary>
    /// Runs before any instance exists, so both argument names are ready when the constructor
    /// registers them.
    /// </summary>
    static PageEditorEditorTable()
    {
      PageEditorEditorTable.firstArgumentName = AssemblyProviderEditorTable.IncreaseReference(698);
      PageEditorEditorTable.secondArgumentName = AssemblyProviderEditorTable.IncreaseReference(35);
    }

    /// <summary>
    /// Registers the two argument definitions on the collection returned for this instance, in
    /// order: first, then second. Each BrabeRio gets a name, a looked-up string, two flags and a
    /// default. The first default is string.Empty; the second is a looked-up string.
    /// </summary>
    public PageEditorEditorTable()
      : base()
    {
      PluginTypeEditorTable.IncreaseReference(CommandManagerEditorTable.IncreaseReference(this), new BrabeRio(PageEditorEditorTable.firstArgumentName, AssemblyProviderEditorTable.IncreaseReference(559), ConditionEditorTable.IncreaseReference(480) != 0, string.Empty, ConditionEditorTable.IncreaseReference(484) != 0));
      PluginTypeEditorTable.IncreaseReference(CommandManagerEditorTable.IncreaseReference(this), new BrabeRio(PageEditorEditorTable.secondArgumentName, AssemblyProviderEditorTable.IncreaseReference(640), ConditionEditorTable.IncreaseReference(488) != 0, AssemblyProviderEditorTable.IncreaseReference(685), ConditionEditorTable.IncreaseReference(492) != 0));
    }

    /// <summary>
    /// The getter returns a looked-up string. Any exception is passed with this instance to a
    /// reporting helper and then rethrown unchanged.
    /// </summary>
    public override string Name
    {
      get
      {
        try
        {
          return AssemblyProviderEditorTable.IncreaseReference(1);
        }
        catch (Exception ex)
        {
          DatabaseCollectionEditorTable.IncreaseReference(ex, this);
          throw;
        }
      }
    }

    /// <summary>
    /// Control flow: it starts with a call taking this, request and builder. Then it makes a call
    /// on a value derived from the request and scans the registered arguments to fill the two
    /// values. Next come four builder calls, and last it hands off to WriteEntries.
    /// </summary>
    public override void HandleRequest(DraroTecRequest request, ResponseBuilder builder)
    {
      // Declared outside the try so the catch can pass their current values, null or partly
      // filled, to the reporting helper.
      string firstValue = null;
      string secondValue = null;

      // Held at method scope for the same reason: the outer catch reports the enumerator and the
      // last BrabeRio seen.
      List<BrabeRio>.Enumerator enumerator = default(List<BrabeRio>.Enumerator);
      BrabeRio brabeRio = null;
      try
      {
        FunctionTokenEditorTable.IncreaseReference(this, request, builder);
        // Defaults to empty so an argument missing from the request reaches WriteEntries as ""
        // rather than null; the same holds for secondValue.
        firstValue = string.Empty;
        secondValue = string.Empty;
        StoreProviderEditorTable.IncreaseReference(this, DockingPaneSetEditorTable.IncreaseReference(request));
        // Enumerates the collection the constructor filled, so it normally yields the two
        // definitions registered there.
        enumerator = BitmapCollectionEditorTable.IncreaseReference(CommandManagerEditorTable.IncreaseReference(this));
        try
        {
          while (QueueProviderEditorTable.IncreaseReference(ref enumerator))
          {
            brabeRio = ProcessCollectionEditorTable.IncreaseReference(ref enumerator);
            // The else-if chain tests a definition against the second name only if it failed to
            // match the first. If a name appears twice, the value from the later definition wins.
            if (ClientFactoryEditorTable.IncreaseReference(EditorConverterEditorTable.IncreaseReference(brabeRio), PageEditorEditorTable.firstArgumentName))
            {
              // The value is read through the definition together with a request-derived object.
              // The same request accessor is used in both branches, so both arguments come from
              // one source.
              firstValue = MenuItemInfoEditorTable.IncreaseReference(brabeRio, DockingPaneSetEditorTable.IncreaseReference(request));
            }
            else
            {
              if (ClientFactoryEditorTable.IncreaseReference(EditorConverterEditorTable.IncreaseReference(brabeRio), PageEditorEditorTable.secondArgumentName))
              {
                secondValue = MenuItemInfoEditorTable.IncreaseReference(brabeRio, DockingPaneSetEditorTable.IncreaseReference(request));
              }
            }
          }
        }
        finally
        {
          // The enumerator is a struct held in a local, and disposing it in finally runs even when
          // a value lookup throws.
          enumerator.Dispose();
        }

        // Four builder calls each take two looked-up strings, a type-derived value and two flags.
        // The first, third and fourth calls pass the same key twice; the second uses two different
        // keys, one of which matches the second argument's name key.
        DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(24), AssemblyProviderEditorTable.IncreaseReference(24), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(0) != 0, ConditionEditorTable.IncreaseReference(4) != 0);
        DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(35), AssemblyProviderEditorTable.IncreaseReference(56), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(8) != 0, ConditionEditorTable.IncreaseReference(12) != 0);
        DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(79), AssemblyProviderEditorTable.IncreaseReference(79), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(16) != 0, ConditionEditorTable.IncreaseReference(20) != 0);
        DiskOptionsEditorTable.IncreaseReference(builder, AssemblyProviderEditorTable.IncreaseReference(92), AssemblyProviderEditorTable.IncreaseReference(92), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), ConditionEditorTable.IncreaseReference(24) != 0, ConditionEditorTable.IncreaseReference(28) != 0);
        this.WriteEntries(request, builder, container, w, firstValue, secondValue);
      }
      catch (Exception ex)
      {
        // The reporting helper gets the exception plus every local, so the snapshot shows how far
        // argument parsing got; the original exception is then rethrown.
        DatabaseCollectionEditorTable.ExitToolbox(ex, this, request, builder, firstValue, secondValue, enumerator, brabeRio);
        throw;
      }
    }

    /// <summary>
    /// Builds the argument-info array for a dynamic binder. keys[0] resolves to the array length,
    /// and each following pair gives a slot index and its flags. Example: CreateArgumentInfos(72,
    /// 76, 80) sizes the array from key 72, then sets the slot found via key 76 with flags from key
    /// 80. In each caller the number of pairs matches the number of delegate arguments after
    /// CallSite: 1 for one-argument sites, 2 for listCallSite, 5 for writeSite and 6 for the invoke
    /// sites.
    /// </summary>
    private static CSharpArgumentInfo[] CreateArgumentInfos(params int[] keys)
    {
      CSharpArgumentInfo[] infos = BitmapDesignerEditorTable.IncreaseReference(ConditionEditorTable.IncreaseReference(keys[0]));
      // Stepping by 2 with i + 1 < keys.Length uses only whole pairs, so a trailing odd key would
      // be ignored. If an index resolves outside the array, that line throws
      // IndexOutOfRangeException.
      for (int i = 1; i + 1 < keys.Length; i += 2)
      {
        // Every slot shares the same second argument, so infos differ only in position and flags.
        infos[ConditionEditorTable.IncreaseReference(keys[i])] = StoreSerializerEditorTable.IncreaseReference((CSharpArgumentInfoFlags)ConditionEditorTable.IncreaseReference(keys[i + 1]), SolutionHelperEditorTable.reason);
      }
      return infos;
    }

    /// <summary>
    /// filter holds the first argument and option holds the second. Each item of the query result
    /// is either skipped by the exclusion test or turned into text and written through builder.
    /// After the loop, instance is called with option.
    /// </summary>
    private void WriteEntries(DraroTecRequest request, ResponseBuilder builder, string source, int sourceIndex, string filter, string option)
    {
      // All working values sit at method scope so the outer catch can record every one of them,
      // including those never assigned, which stay null.
      Assembly assembly = null;
      object instance = null;
      object session = null;
      NameValueCollection parameters = null;
      object[] arguments = null;
      List<string> excludedNames = null;
      object queryResult = null;
      IEnumerator items = null;
      object item = null;
      string text = null;
      object value = null;
      Type helperType = null;
      IDisposable disposable = null;
      Exception failure = null;
      try
      {
        try
        {
          // Fills instance, session and assembly through out parameters. Everything later depends
          // on them: the query runs on instance, one text path calls session, and the type lookups
          // use assembly.
          PartitionScopeEditorTable.IncreaseReference(source, sourceIndex, this.parentFilter, request, out instance, out session, out assembly);
          parameters = ResourceLayoutEditorTable.IncreaseReference();
          // Builds the query's argument array: one slot holds a type looked up from assembly,
          // another holds the fresh parameters collection.
          object[] values = RegistryProviderEditorTable.IncreaseReference(ConditionEditorTable.IncreaseReference(32));
          values[ConditionEditorTable.IncreaseReference(36)] = GroupLayoutEditorTable.IncreaseReference(assembly, AssemblyProviderEditorTable.IncreaseReference(121));
          values[ConditionEditorTable.IncreaseReference(40)] = parameters;
          arguments = values;
          // A separator array whose slot is set from a looked-up number cast to char. Splitting
          // filter on it gives the names that exclude items.
          char[] separators = OptionsConverterEditorTable.IncreaseReference(ConditionEditorTable.IncreaseReference(44));
          separators[ConditionEditorTable.IncreaseReference(48)] = (char)ConditionEditorTable.IncreaseReference(52);
          // excludedNames is copied into a List<string> because listCallSite is typed to take
          // List<string> as its first argument.
          excludedNames = Enumerable.ToList<string>((IEnumerable<string>)ControlDesignerEditorTable.IncreaseReference(filter, separators));
          // Calls a member on instance's runtime type with the binding flags, a null binder,
          // instance as target and the arguments array. The result is left untyped and converted
          // below.
          queryResult = DeploymentScopeEditorTable.IncreaseReference(BitmapTypeEditorTable.IncreaseReference(instance), AssemblyProviderEditorTable.IncreaseReference(172), (BindingFlags)ConditionEditorTable.IncreaseReference(56), null, instance, arguments);
          // Each cached site is built only when its field is still null, so binder setup cost is
          // paid once per process and later calls reuse the site.
          if (PageEditorEditorTable.WindowTypeEditorTable.enumerableSite == null)
          {
            PageEditorEditorTable.WindowTypeEditorTable.enumerableSite = ToolbarManagerEditorTable.IncreaseReference(DirectoryServiceEditorTable.IncreaseReference((CSharpBinderFlags)ConditionEditorTable.IncreaseReference(60), OptionsSiteEditorTable.IncreaseReference(ViewSettingsEditorTable.IncreaseReference()), OptionsSiteEditorTable.IncreaseReference(EditorProviderEditorTable.IncreaseReference())));
          }
          // queryResult goes through a dynamic conversion to IEnumerable before its enumerator is
          // taken. Every later step treats the elements as plain object.
          items = TreeNodeAttributeEditorTable.IncreaseReference(DiskSettingsEditorTable.IncreaseReference(PageEditorEditorTable.WindowTypeEditorTable.enumerableSite.Target, PageEditorEditorTable.WindowTypeEditorTable.enumerableSite, queryResult));
          try
          {
            while (PackageLayoutEditorTable.IncreaseReference(items))
            {
              item = BookmarkOptionsEditorTable.IncreaseReference(items);

              // This site and the unary site below combine to decide whether an item is skipped.
              // The unary result passes through conditionSite to yield a bool.
              if (PageEditorEditorTable.WindowTypeEditorTable.conditionSite == null)
              {
                int flags = ConditionEditorTable.IncreaseReference(64);
                int operation = ConditionEditorTable.IncreaseReference(68);
                Type context = OptionsSiteEditorTable.IncreaseReference(EditorProviderEditorTable.IncreaseReference());
                CSharpArgumentInfo[] infos = CreateArgumentInfos(72, 76, 80);
                PageEditorEditorTable.WindowTypeEditorTable.conditionSite = DiskCollectionEditorTable.IncreaseReference(AspectSiteEditorTable.IncreaseReference((CSharpBinderFlags)flags, (ExpressionType)operation, context, infos));
              }
              Func<CallSite, object, bool> conditionTarget = PageEditorEditorTable.WindowTypeEditorTable.conditionSite.Target;
              CallSite<Func<CallSite, object, bool>> conditionSite = PageEditorEditorTable.WindowTypeEditorTable.conditionSite;

              if (PageEditorEditorTable.WindowTypeEditorTable.unaryOperationSite == null)
              {
                int flags = ConditionEditorTable.IncreaseReference(84);
                int operation = ConditionEditorTable.IncreaseReference(88);
                Type context = OptionsSiteEditorTable.IncreaseReference(EditorProviderEditorTable.IncreaseReference());
                CSharpArgumentInfo[] infos = CreateArgumentInfos(92, 96, 100);
                PageEditorEditorTable.WindowTypeEditorTable.unaryOperationSite = MemoryServiceEditorTable.IncreaseReference(AspectSiteEditorTable.IncreaseReference((CSharpBinderFlags)flags, (ExpressionType)operation, context, infos));
              }
              Func<CallSite, object, object> unaryTarget = PageEditorEditorTable.WindowTypeEditorTable.unaryOperationSite.Target;
              CallSite<Func<CallSite, object, object>> unarySite = PageEditorEditorTable.WindowTypeEditorTable.unaryOperationSite;

              // The site name is looked up, and it takes the exclusion list and one value. Its
              // result feeds the unary operation.
              if (PageEditorEditorTable.WindowTypeEditorTable.listCallSite == null)
              {
                int flags = ConditionEditorTable.IncreaseReference(104);
                string memberName = AssemblyProviderEditorTable.IncreaseReference(203);
                Type context = OptionsSiteEditorTable.IncreaseReference(EditorProviderEditorTable.IncreaseReference());
                CSharpArgumentInfo[] infos = CreateArgumentInfos(108, 112, 116, 120, 124);
                PageEditorEditorTable.WindowTypeEditorTable.listCallSite = SymbolEventArgsEditorTable.IncreaseReference(PluginLoaderEditorTable.IncreaseReference((CSharpBinderFlags)flags, memberName, null, context, infos));
              }
              Func<CallSite, List<string>, object, object> listTarget = PageEditorEditorTable.WindowTypeEditorTable.listCallSite.Target;
              CallSite<Func<CallSite, List<string>, object, object>> listSite = PageEditorEditorTable.WindowTypeEditorTable.listCallSite;

              // This member is applied to the result of innerMemberSite, not to the item itself,
              // so the two sites read a two-level path. The response code below reuses the same
              // two names via a second pair of sites.
              if (PageEditorEditorTable.WindowTypeEditorTable.outerMemberSite == null)
              {
                int flags = ConditionEditorTable.IncreaseReference(128);
                string memberName = AssemblyProviderEditorTable.IncreaseReference(220);
                Type context = OptionsSiteEditorTable.IncreaseReference(EditorProviderEditorTable.IncreaseReference());
                CSharpArgumentInfo[] infos = CreateArgumentInfos(132, 136, 140);
                PageEditorEditorTable.WindowTypeEditorTable.outerMemberSite = MemoryServiceEditorTable.IncreaseReference(ToolbarEditorEditorTable.IncreaseReference((CSharpBinderFlags)flags, memberName, context, infos));
              }
              Func<CallSite, object, object> outerTarget = PageEditorEditorTable.WindowTypeEditorTable.outerMemberSite.Target;
              CallSite<Func<CallSite, object, object>> outerSite = PageEditorEditorTable.WindowTypeEditorTable.outerMemberSite;

              if (PageEditorEditorTable.WindowTypeEditorTable.innerMemberSite == null)
              {
                int flags = ConditionEditorTable.IncreaseReference(144);
                string memberName = AssemblyProviderEditorTable.IncreaseReference(24);
                Type context = OptionsSiteEditorTable.IncreaseReference(EditorProviderEditorTable.IncreaseReference());
                CSharpArgumentInfo[] infos = CreateArgumentInfos(148, 152, 156);
                PageEditorEditorTable.WindowTypeEditorTable.innerMemberSite = MemoryServiceEditorTable.IncreaseReference(ToolbarEditorEditorTable.IncreaseReference((CSharpBinderFlags)flags, memberName, context, infos));
              }

              // Evaluation order per item: inner member of item, outer member of that, then the
              // list call with excludedNames. Next the unary operation, and last the bool
              // conversion. If that is true, continue moves to the next item and writes nothing.
              object innerValue = ActionEditorEditorTable.IncreaseReference(PageEditorEditorTable.WindowTypeEditorTable.innerMemberSite.Target, PageEditorEditorTable.WindowTypeEditorTable.innerMemberSite, item);
              object outerValue = ActionEditorEditorTable.IncreaseReference(outerTarget, outerSite, innerValue);
              object listResult = DockingPaneServiceEditorTable.IncreaseReference(listTarget, listSite, excludedNames, outerValue);
              if (NodeDesignerEditorTable.IncreaseReference(conditionTarget, conditionSite, ActionEditorEditorTable.IncreaseReference(unaryTarget, unarySite, listResult)))
              {
                continue;
              }

              // Reset on every item so an item never inherits text from the one before.
              text = string.Empty;
              // When option equals a looked-up string, the text comes from a reflective call on
              // session and does not depend on the item. Otherwise it is computed per item in the
              // else branch.
              if (ClientFactoryEditorTable.IncreaseReference(option, AssemblyProviderEditorTable.IncreaseReference(231)))
              {
                text = StubTokenEditorTable.IncreaseReference(DeploymentScopeEditorTable.IncreaseReference(BitmapTypeEditorTable.IncreaseReference(session), AssemblyProviderEditorTable.IncreaseReference(242), (BindingFlags)ConditionEditorTable.IncreaseReference(160), null, session, ReferenceEditorTable.reason));
              }
              else
              {
                if (PageEditorEditorTable.WindowTypeEditorTable.invokeSite == null)
                {
                  int flags = ConditionEditorTable.IncreaseReference(164);
                  string memberName = AssemblyProviderEditorTable.IncreaseReference(279);
                  Type context = OptionsSiteEditorTable.IncreaseReference(EditorProviderEditorTable.IncreaseReference());
                  CSharpArgumentInfo[] infos = CreateArgumentInfos(168, 172, 176, 180, 184, 188, 192, 196, 200, 204, 208, 212, 216);
                  PageEditorEditorTable.WindowTypeEditorTable.invokeSite = AddinLayoutEditorTable.IncreaseReference(PluginLoaderEditorTable.IncreaseReference((CSharpBinderFlags)flags, memberName, null, context, infos));
                }
                Func<CallSite, object, string, BindingFlags, object, object, string[], object> invokeTarget = PageEditorEditorTable.WindowTypeEditorTable.invokeSite.Target;
                CallSite<Func<CallSite, object, string, BindingFlags, object, object, string[], object>> invokeSite = PageEditorEditorTable.WindowTypeEditorTable.invokeSite;

                if (PageEditorEditorTable.WindowTypeEditorTable.itemTypeSite == null)
                {
                  int flags = ConditionEditorTable.IncreaseReference(220);
                  string memberName = AssemblyProviderEditorTable.IncreaseReference(304);
                  Type context = OptionsSiteEditorTable.IncreaseReference(EditorProviderEditorTable.IncreaseReference());
                  CSharpArgumentInfo[] infos = CreateArgumentInfos(224, 228, 232);
                  PageEditorEditorTable.WindowTypeEditorTable.itemTypeSite = MemoryServiceEditorTable.IncreaseReference(PluginLoaderEditorTable.IncreaseReference((CSharpBinderFlags)flags, memberName, null, context, infos));
                }
                object itemType = ActionEditorEditorTable.IncreaseReference(PageEditorEditorTable.WindowTypeEditorTable.itemTypeSite.Target, PageEditorEditorTable.WindowTypeEditorTable.itemTypeSite, item);
                string invokedName = AssemblyProviderEditorTable.IncreaseReference(319);
                int invokeFlags = ConditionEditorTable.IncreaseReference(236);
                // The invoke receives a string array with option placed in one slot, so the
                // per-item call sees the caller's second argument.
                string[] invokeArguments = ProjectInfoEditorTable.IncreaseReference(ConditionEditorTable.IncreaseReference(240));
                invokeArguments[ConditionEditorTable.IncreaseReference(244)] = option;
                // Calls a looked-up member on the item's runtime type, obtained through
                // itemTypeSite, with item as target. The result is kept in value for the helper
                // call.
                value = LineScopeEditorTable.IncreaseReference(invokeTarget, invokeSite, itemType, invokedName, (BindingFlags)invokeFlags, null, item, invokeArguments);
                // helperType is resolved from the same assembly on every item that takes this
                // path.
                helperType = GroupLayoutEditorTable.IncreaseReference(assembly, AssemblyProviderEditorTable.IncreaseReference(346));

                if (PageEditorEditorTable.WindowTypeEditorTable.toStringSite == null)
                {
                  PageEditorEditorTable.WindowTypeEditorTable.toStringSite = OptionsSettingsEditorTable.IncreaseReference(DirectoryServiceEditorTable.IncreaseReference((CSharpBinderFlags)ConditionEditorTable.IncreaseReference(248), OptionsSiteEditorTable.IncreaseReference(SymbolSiteEditorTable.IncreaseReference()), OptionsSiteEditorTable.IncreaseReference(EditorProviderEditorTable.IncreaseReference())));
                }
                Func<CallSite, object, string> toStringTarget = PageEditorEditorTable.WindowTypeEditorTable.toStringSite.Target;
                CallSite<Func<CallSite, object, string>> toStringSite = PageEditorEditorTable.WindowTypeEditorTable.toStringSite;

                // Uses the same looked-up member name as invokeSite but is typed with a Type
                // receiver, so here it is called on helperType with value as the target argument.
                if (PageEditorEditorTable.WindowTypeEditorTable.staticInvokeSite == null)
                {
                  int flags = ConditionEditorTable.IncreaseReference(252);
                  string memberName = AssemblyProviderEditorTable.IncreaseReference(279);
                  Type context = OptionsSiteEditorTable.IncreaseReference(EditorProviderEditorTable.IncreaseReference());
                  CSharpArgumentInfo[] infos = CreateArgumentInfos(256, 260, 264, 268, 272, 276, 280, 284, 288, 292, 296, 300, 304);
                  PageEditorEditorTable.WindowTypeEditorTable.staticInvokeSite = TreeNodeSerializerEditorTable.IncreaseReference(PluginLoaderEditorTable.IncreaseReference((CSharpBinderFlags)flags, memberName, null, context, infos));
                }
                // The helper call's result goes through toStringSite, so text ends up a string
                // whatever the helper returns.
                text = LineEventArgsEditorTable.IncreaseReference(toStringTarget, toStringSite, PcitureSetEditorTable.IncreaseReference(PageEditorEditorTable.WindowTypeEditorTable.staticInvokeSite.Target, PageEditorEditorTable.WindowTypeEditorTable.staticInvokeSite, helperType, AssemblyProviderEditorTable.IncreaseReference(79), (BindingFlags)ConditionEditorTable.IncreaseReference(308), null, value, StoreStreamEditorTable.reason));
              }

              // The write site returns nothing. It takes builder, a value read from the item,
              // option, text and a request-derived value, and is called once per item that passed
              // the filter.
              if (PageEditorEditorTable.WindowTypeEditorTable.writeSite == null)
              {
                int flags = ConditionEditorTable.IncreaseReference(312);
                string memberName = AssemblyProviderEditorTable.IncreaseReference(409);
                Type context = OptionsSiteEditorTable.IncreaseReference(EditorProviderEditorTable.IncreaseReference());
                CSharpArgumentInfo[] infos = CreateArgumentInfos(316, 320, 324, 328, 332, 336, 340, 344, 348, 352, 356);
                PageEditorEditorTable.WindowTypeEditorTable.writeSite = ClientAttributeEditorTable.IncreaseReference(PluginLoaderEditorTable.IncreaseReference((CSharpBinderFlags)flags, memberName, null, context, infos));
              }
              Action<CallSite, ResponseBuilder, object, string, string, string> writeTarget = PageEditorEditorTable.WindowTypeEditorTable.writeSite.Target;
              CallSite<Action<CallSite, ResponseBuilder, object, string, string, string>> writeSite = PageEditorEditorTable.WindowTypeEditorTable.writeSite;

              // Same two member names as outerMemberSite and innerMemberSite. They are separate
              // cache slots, so the written value is read again from the item and not reused from
              // the filter step.
              if (PageEditorEditorTable.WindowTypeEditorTable.responseOuterMemberSite == null)
              {
                int flags = ConditionEditorTable.IncreaseReference(360);
                string memberName = AssemblyProviderEditorTable.IncreaseReference(220);
                Type context = OptionsSiteEditorTable.IncreaseReference(EditorProviderEditorTable.IncreaseReference());
                CSharpArgumentInfo[] infos = CreateArgumentInfos(364, 368, 372);
                PageEditorEditorTable.WindowTypeEditorTable.responseOuterMemberSite = MemoryServiceEditorTable.IncreaseReference(ToolbarEditorEditorTable.IncreaseReference((CSharpBinderFlags)flags, memberName, context, infos));
              }
              Func<CallSite, object, object> responseOuterTarget = PageEditorEditorTable.WindowTypeEditorTable.responseOuterMemberSite.Target;
              CallSite<Func<CallSite, object, object>> responseOuterSite = PageEditorEditorTable.WindowTypeEditorTable.responseOuterMemberSite;

              if (PageEditorEditorTable.WindowTypeEditorTable.responseInnerMemberSite == null)
              {
                int flags = ConditionEditorTable.IncreaseReference(376);
                string memberName = AssemblyProviderEditorTable.IncreaseReference(24);
                Type context = OptionsSiteEditorTable.IncreaseReference(EditorProviderEditorTable.IncreaseReference());
                CSharpArgumentInfo[] infos = CreateArgumentInfos(380, 384, 388);
                PageEditorEditorTable.WindowTypeEditorTable.responseInnerMemberSite = MemoryServiceEditorTable.IncreaseReference(ToolbarEditorEditorTable.IncreaseReference((CSharpBinderFlags)flags, memberName, context, infos));
              }
              object responseInnerValue = ActionEditorEditorTable.IncreaseReference(PageEditorEditorTable.WindowTypeEditorTable.responseInnerMemberSite.Target, PageEditorEditorTable.WindowTypeEditorTable.responseInnerMemberSite, item);
              MenuItemDictionaryEditorTable.IncreaseReference(writeTarget, writeSite, builder, ActionEditorEditorTable.IncreaseReference(responseOuterTarget, responseOuterSite, responseInnerValue), option, text, FormOptionsEditorTable.IncreaseReference(request));
            }
          }
          finally
          {
            // items is a non-generic IEnumerator, so disposal goes through a cast that may yield
            // null. The null check skips disposal when the enumerator does not implement
            // IDisposable.
            disposable = GroupEditorTable.IncreaseReference(items);
            if (disposable != null)
            {
              EditorScopeEditorTable.IncreaseReference(disposable);
            }
          }

          // Runs only after the loop completes without an exception, passing instance and option.
          OutlineScopeEditorTable.IncreaseReference(instance, option);
        }
        catch (Exception ex)
        {
          // Kept in failure so the outer catch records it along with the other locals.
          failure = ex;
          // When a string from failure equals a looked-up string, a non-null inner value from
          // failure is thrown instead. That replaces the stack trace with the inner exception's.
          // In every other case the original exception is rethrown with its stack intact.
          if (ClientFactoryEditorTable.IncreaseReference(BookmarkStackEditorTable.IncreaseReference(failure), AssemblyProviderEditorTable.IncreaseReference(444)))
          {
            if (NodeSettingsEditorTable.IncreaseReference(failure) != null)
            {
              throw NodeSettingsEditorTable.IncreaseReference(failure);
            }
            throw;
          }
          throw;
        }
      }
      catch (Exception ex)
      {
        // Builds a snapshot array of this, every parameter and every local. Slots come from
        // looked-up indices, so the order is fixed by those keys, not by the assignment order
        // here.
        object[] state = RegistryProviderEditorTable.IncreaseReference(ConditionEditorTable.IncreaseReference(392));
        state[ConditionEditorTable.IncreaseReference(396)] = this;
        state[ConditionEditorTable.IncreaseReference(400)] = request;
        state[ConditionEditorTable.IncreaseReference(404)] = builder;
        state[ConditionEditorTable.IncreaseReference(408)] = source;
        state[ConditionEditorTable.IncreaseReference(412)] = sourceIndex;
        state[ConditionEditorTable.IncreaseReference(416)] = filter;
        state[ConditionEditorTable.IncreaseReference(420)] = option;
        state[ConditionEditorTable.IncreaseReference(424)] = assembly;
        state[ConditionEditorTable.IncreaseReference(428)] = instance;
        state[ConditionEditorTable.IncreaseReference(432)] = session;
        state[ConditionEditorTable.IncreaseReference(436)] = parameters;
        state[ConditionEditorTable.IncreaseReference(440)] = arguments;
        state[ConditionEditorTable.IncreaseReference(444)] = excludedNames;
        state[ConditionEditorTable.IncreaseReference(448)] = queryResult;
        state[ConditionEditorTable.IncreaseReference(452)] = items;
        state[ConditionEditorTable.IncreaseReference(456)] = item;
        state[ConditionEditorTable.IncreaseReference(460)] = text;
        state[ConditionEditorTable.IncreaseReference(464)] = value;
        state[ConditionEditorTable.IncreaseReference(468)] = helperType;
        state[ConditionEditorTable.IncreaseReference(472)] = disposable;
        state[ConditionEditorTable.IncreaseReference(476)] = failure;
        // The reporting helper gets the exception and the snapshot; the bare throw then rethrows
        // the same exception.
        DatabaseCollectionEditorTable.IncreaseReference(ex, state);
        throw;
      }
    }

    /// <summary>
    /// Lazily filled cache of dynamic call sites. Fields are static, so one site per operation
    /// serves all instances and requests.
    /// </summary>
    private static class WindowTypeEditorTable
    {
      public static CallSite<Func<CallSite, object, object>> innerMemberSite;
      public static CallSite<Func<CallSite, object, object>> outerMemberSite;
      public static CallSite<Func<CallSite, List<string>, object, object>> listCallSite;
      public static CallSite<Func<CallSite, object, object>> unaryOperationSite;
      public static CallSite<Func<CallSite, object, bool>> conditionSite;
      public static CallSite<Func<CallSite, object, object>> itemTypeSite;
      /// <summary>
      /// Typed with an object receiver for calls on an item's runtime type, while staticInvokeSite
      /// takes a Type receiver.
      /// </summary>
      public static CallSite<Func<CallSite, object, string, BindingFlags, object, object, string[], object>> invokeSite;
      public static CallSite<Func<CallSite, Type, string, BindingFlags, object, object, object, object>> staticInvokeSite;
      public static CallSite<Func<CallSite, object, string>> toStringSite;
      public static CallSite<Func<CallSite, object, object>> responseInnerMemberSite;
      public static CallSite<Func<CallSite, object, object>> responseOuterMemberSite;
      public static CallSite<Action<CallSite, ResponseBuilder, object, string, string, string>> writeSite;
      /// <summary>
      /// Used once per WriteEntries call to turn the query result into IEnumerable before
      /// iteration.
      /// </summary>
      public static CallSite<Func<CallSite, object, IEnumerable>> enumerableSite;
    }
  }
}
