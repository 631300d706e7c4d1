/*
 * Builds a list of entries from machine objects returned by a reflection call on a wrapper object.
 * Each machine's members are read through C# dynamic call sites rather than compiled member
 * access. DisposeTreeNode drives the whole path: it invokes the wrapper and walks the returned
 * sequence, filling one AssemblyLayoutLineSite per machine and appending it to the result.
 * Depending on nextKeywords, it also adds extra text, dictionary entries and joined part text. The
 * private helpers below each create a fresh call site bound at run time, so a missing member or
 * one of an unexpected kind throws a runtime binder exception where it is used. On any exception
 * the method hands its parameters and locals to a handler and rethrows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using DynamicBinder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed partial class ConditionSetLineSite : PluginInvokerLineSite
    {
        /// <summary>
        /// Lists the machines returned by a dynamic call on wrapper and maps each one to an entry,
        /// which is added to the result list. An error is rethrown after the method's locals are
        /// passed on, so a partial list is never returned as complete.
        /// </summary>
        private static List<AssemblyLayoutLineSite> DisposeTreeNode(string nextKeywords, Assembly childCategory, object wrapper, Dictionary<string, string> nextNames)
        {
            // Every local is declared before the try so the catch block can record its current
            // value; any local not yet reached is still null in that record.
            List<AssemblyLayoutLineSite> result = null;
            object[] invokeArguments = null;
            object machines = null;
            IEnumerator machineEnumerator = null;
            object machine = null;
            AssemblyLayoutLineSite item = null;
            AssemblyLayoutLineSite created = null;
            object owner = null;
            IEnumerator innerEnumerator = null;
            object entry = null;
            IDisposable disposable = null;
            string joined = null;
            object part = null;
            try
            {
                // The result list comes from a helper and is filled in place; an entry is appended
                // only at the end of each pass over a machine.
                result = PaneLayoutLineSite.DisposeTreeNode();
                // The argument array's size and the index of its assigned slot both come from
                // ImageEventArgsLineSite; any other slots stay null when passed to the reflection
                // call.
                object[] arguments = ComponentManagerLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(2352));
                // The slot value is built from childCategory and a value combined from
                // nextKeywords, so the invoked member receives input supplied by the caller.
                arguments[ImageEventArgsLineSite.DisposeTreeNode(2356)] = PathTableLineSite.DisposeTreeNode(childCategory, ContextStackLineSite.DisposeTreeNode(AddinTokenLineSite.DisposeTreeNode(4533), nextKeywords));
                invokeArguments = arguments;
                // Invoked through reflection on the runtime type of wrapper, so a missing
                // member or a wrong argument count fails here.
                machines = ReferenceTableLineSite.DisposeTreeNode(ConnectionLayoutLineSite.DisposeTreeNode(wrapper), AddinTokenLineSite.DisposeTreeNode(172), (BindingFlags)ImageEventArgsLineSite.DisposeTreeNode(2360), null, wrapper, invokeArguments);
                // The result is converted to IEnumerable through the dynamic binder. A null or
                // non-enumerable result throws here.
                machineEnumerator = DriveSetLineSite.DisposeTreeNode(ConvertToEnumerable(machines, ImageEventArgsLineSite.DisposeTreeNode(2364)));
                // The try/finally hands the outer enumerator to its release step even when reading
                // a machine throws; the exception then reaches the outer catch.
                try
                {
                    while (ToolbarEventArgsLineSite.DisposeTreeNode(machineEnumerator))
                    {
                        machine = FileCollectionLineSite.DisposeTreeNode(machineEnumerator);
                        // A new entry is created for each machine; item later refers to the same
                        // object, so the optional blocks and the final append act on it.
                        created = new AssemblyLayoutLineSite();

                        // Two-step read: a member is fetched from the machine, then a
                        // parameterless method is invoked on it and its result converted to
                        // string; the same method token is used again for the owner, extra and
                        // part values.
                        object firstMember = GetMember(machine, AddinTokenLineSite.DisposeTreeNode(24), ImageEventArgsLineSite.DisposeTreeNode(2388), ImageEventArgsLineSite.DisposeTreeNode(2400));
                        object firstText = InvokeMember(firstMember, AddinTokenLineSite.DisposeTreeNode(1059), ImageEventArgsLineSite.DisposeTreeNode(2372), ImageEventArgsLineSite.DisposeTreeNode(2384));
                        PartitionManagerLineSite.DisposeTreeNode(created, ConvertToString(firstText, ImageEventArgsLineSite.DisposeTreeNode(2368)));

                        // Unlike the first value, this member is converted to string directly,
                        // without a method call.
                        object nameMember = GetMember(machine, AddinTokenLineSite.DisposeTreeNode(1076), ImageEventArgsLineSite.DisposeTreeNode(2408), ImageEventArgsLineSite.DisposeTreeNode(2420));
                        StubResolverLineSite.DisposeTreeNode(created, ConvertToString(nameMember, ImageEventArgsLineSite.DisposeTreeNode(2404)));

                        owner = GetMember(machine, AddinTokenLineSite.DisposeTreeNode(4556), ImageEventArgsLineSite.DisposeTreeNode(2428), ImageEventArgsLineSite.DisposeTreeNode(2440));
                        object ownerText;
                        // The null check avoids binding a method call on a null reference, which
                        // would throw a RuntimeBinderException; a machine without this member
                        // value gets the static fallback from DialogServiceLineSite instead.
                        if (owner == null)
                        {
                            ownerText = DialogServiceLineSite.nextKeywords;
                        }
                        else
                        {
                            ownerText = InvokeMember(owner, AddinTokenLineSite.DisposeTreeNode(1059), ImageEventArgsLineSite.DisposeTreeNode(2444), ImageEventArgsLineSite.DisposeTreeNode(2456));
                        }
                        DomainFactoryLineSite.DisposeTreeNode(created, ConvertToString(ownerText, ImageEventArgsLineSite.DisposeTreeNode(2424)));
                        // The caller's nextKeywords is stored on every entry, so each entry
                        // carries the selection it was built under.
                        ServerAttributeLineSite.DisposeTreeNode(created, nextKeywords);
                        item = created;

                        // Extra text is read only when this check on nextKeywords passes;
                        // otherwise that field keeps whatever the constructor gave it.
                        if (PageEditorLineSite.DisposeTreeNode(nextKeywords, AddinTokenLineSite.DisposeTreeNode(4569)))
                        {
                            object extraMember = GetMember(machine, AddinTokenLineSite.DisposeTreeNode(4590), ImageEventArgsLineSite.DisposeTreeNode(2480), ImageEventArgsLineSite.DisposeTreeNode(2492));
                            object extraText = InvokeMember(extraMember, AddinTokenLineSite.DisposeTreeNode(1059), ImageEventArgsLineSite.DisposeTreeNode(2464), ImageEventArgsLineSite.DisposeTreeNode(2476));
                            SymbolOptionsLineSite.DisposeTreeNode(item, ConvertToString(extraText, ImageEventArgsLineSite.DisposeTreeNode(2460)));
                        }

                        // Dictionary entries and joined part text are gathered only when this
                        // second check passes; the two checks are independent, so either, both or
                        // neither block may run.
                        if (PageEditorLineSite.DisposeTreeNode(nextKeywords, AddinTokenLineSite.DisposeTreeNode(4611)))
                        {
                            object entries = GetMember(machine, AddinTokenLineSite.DisposeTreeNode(4632), ImageEventArgsLineSite.DisposeTreeNode(2500), ImageEventArgsLineSite.DisposeTreeNode(2512));
                            // innerEnumerator serves both this loop and the part loop below; each
                            // loop releases it in its own finally before it is reassigned.
                            innerEnumerator = DriveSetLineSite.DisposeTreeNode(ConvertToEnumerable(entries, ImageEventArgsLineSite.DisposeTreeNode(2496)));
                            try
                            {
                                while (ToolbarEventArgsLineSite.DisposeTreeNode(innerEnumerator))
                                {
                                    entry = FileCollectionLineSite.DisposeTreeNode(innerEnumerator);
                                    // The key is derived from the entry through two helpers, with
                                    // the empty string passed as the last argument.
                                    string key = ServerLoaderLineSite.DisposeTreeNode(ActionSettingsLineSite.DisposeTreeNode(entry), AddinTokenLineSite.DisposeTreeNode(4644), "");
                                    object value = GetMember(machine, AddinTokenLineSite.DisposeTreeNode(1076), ImageEventArgsLineSite.DisposeTreeNode(2548), ImageEventArgsLineSite.DisposeTreeNode(2560));
                                    // Bound at run time because value is typed object; nextNames
                                    // belongs to the caller and is shared across all machines, so
                                    // pairs from every machine accumulate in the same dictionary.
                                    InvokeOnDictionary(nextNames, AddinTokenLineSite.DisposeTreeNode(4637), key, value, ImageEventArgsLineSite.DisposeTreeNode(2516), ImageEventArgsLineSite.DisposeTreeNode(2528), ImageEventArgsLineSite.DisposeTreeNode(2536), ImageEventArgsLineSite.DisposeTreeNode(2544));
                                }
                            }
                            finally
                            {
                                disposable = EmulatorOptionsLineSite.DisposeTreeNode(innerEnumerator);
                                if (disposable != null)
                                {
                                    LineFactoryLineSite.DisposeTreeNode(disposable);
                                }
                            }

                            // Any exception while building the joined text is caught and ignored,
                            // so that field stays unset for this machine and the entry is still
                            // appended below.
                            try
                            {
                                // Reset for each machine so parts from one machine never carry
                                // over into the next.
                                joined = "";
                                // The parts collection is reached through three chained member
                                // reads; a null at any level makes the next read throw, and the
                                // empty catch absorbs it.
                                object level1 = GetMember(machine, AddinTokenLineSite.DisposeTreeNode(4699), ImageEventArgsLineSite.DisposeTreeNode(2600), ImageEventArgsLineSite.DisposeTreeNode(2612));
                                object level2 = GetMember(level1, AddinTokenLineSite.DisposeTreeNode(4684), ImageEventArgsLineSite.DisposeTreeNode(2584), ImageEventArgsLineSite.DisposeTreeNode(2596));
                                object parts = GetMember(level2, AddinTokenLineSite.DisposeTreeNode(4675), ImageEventArgsLineSite.DisposeTreeNode(2568), ImageEventArgsLineSite.DisposeTreeNode(2580));
                                innerEnumerator = DriveSetLineSite.DisposeTreeNode(ConvertToEnumerable(parts, ImageEventArgsLineSite.DisposeTreeNode(2564)));
                                try
                                {
                                    while (ToolbarEventArgsLineSite.DisposeTreeNode(innerEnumerator))
                                    {
                                        part = FileCollectionLineSite.DisposeTreeNode(innerEnumerator);
                                        object partLevel1 = GetMember(part, AddinTokenLineSite.DisposeTreeNode(4736), ImageEventArgsLineSite.DisposeTreeNode(2724), ImageEventArgsLineSite.DisposeTreeNode(2736));
                                        object partLevel2 = GetMember(partLevel1, AddinTokenLineSite.DisposeTreeNode(4731), ImageEventArgsLineSite.DisposeTreeNode(2708), ImageEventArgsLineSite.DisposeTreeNode(2720));
                                        object partLevel3 = GetMember(partLevel2, AddinTokenLineSite.DisposeTreeNode(4712), ImageEventArgsLineSite.DisposeTreeNode(2692), ImageEventArgsLineSite.DisposeTreeNode(2704));
                                        object partText = InvokeMember(partLevel3, AddinTokenLineSite.DisposeTreeNode(1059), ImageEventArgsLineSite.DisposeTreeNode(2676), ImageEventArgsLineSite.DisposeTreeNode(2688));
                                        // Each part's text is combined with a string token, then
                                        // the running text is combined with that result; both
                                        // steps are dynamic binary operations whose kind is set by
                                        // the operation argument. Example, if the operation joins
                                        // strings: with parts "a" and "b" and token t, the running
                                        // text goes "" → "at" → "atbt".
                                        object withSeparator = AddObjectAndString(partText, AddinTokenLineSite.DisposeTreeNode(4745), ImageEventArgsLineSite.DisposeTreeNode(2648), ImageEventArgsLineSite.DisposeTreeNode(2652), ImageEventArgsLineSite.DisposeTreeNode(2664), ImageEventArgsLineSite.DisposeTreeNode(2672));
                                        object combined = AddStringAndObject(joined, withSeparator, ImageEventArgsLineSite.DisposeTreeNode(2620), ImageEventArgsLineSite.DisposeTreeNode(2624), ImageEventArgsLineSite.DisposeTreeNode(2636), ImageEventArgsLineSite.DisposeTreeNode(2644));
                                        // Converting back to string keeps joined typed as string
                                        // for the next pass, which the string-first helper
                                        // requires.
                                        joined = ConvertToString(combined, ImageEventArgsLineSite.DisposeTreeNode(2616));
                                    }
                                }
                                finally
                                {
                                    disposable = EmulatorOptionsLineSite.DisposeTreeNode(innerEnumerator);
                                    if (disposable != null)
                                    {
                                        LineFactoryLineSite.DisposeTreeNode(disposable);
                                    }
                                }
                                // The character array's size, slot index and character all come
                                // from ImageEventArgsLineSite; the array is passed with the joined
                                // text to a helper, and the result is stored on the entry.
                                char[] trimChars = TemplateOptionsLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(2740));
                                trimChars[ImageEventArgsLineSite.DisposeTreeNode(2744)] = (char)ImageEventArgsLineSite.DisposeTreeNode(2748);
                                DeviceTypeLineSite.DisposeTreeNode(item, ViewSettingsLineSite.DisposeTreeNode(joined, trimChars));
                            }
                            catch
                            {
                            }
                        }

                        // The entry is appended only after every optional block has run, including
                        // when the joined-text block failed and was skipped.
                        PcitureServiceLineSite.DisposeTreeNode(result, item);
                        // This member is passed to a member of a type obtained from
                        // ReferenceContextLineSite; if this call throws, the entry is already in
                        // the result list before the exception is rethrown.
                        object registered = GetMember(machine, AddinTokenLineSite.DisposeTreeNode(1076), ImageEventArgsLineSite.DisposeTreeNode(2776), ImageEventArgsLineSite.DisposeTreeNode(2788));
                        InvokeStatic(ClientTreeLineSite.DisposeTreeNode(ReferenceContextLineSite.DisposeTreeNode()), AddinTokenLineSite.DisposeTreeNode(4748), registered, ImageEventArgsLineSite.DisposeTreeNode(2752), ImageEventArgsLineSite.DisposeTreeNode(2764), ImageEventArgsLineSite.DisposeTreeNode(2772));
                    }
                }
                finally
                {
                    // Releases the outer enumerator; this runs before the return and before the
                    // catch sees any exception.
                    disposable = EmulatorOptionsLineSite.DisposeTreeNode(machineEnumerator);
                    if (disposable != null)
                    {
                        LineFactoryLineSite.DisposeTreeNode(disposable);
                    }
                }
                // Reached only after every machine has been processed and the enumerator released.
                return result;
            }
            catch (Exception ex)
            {
                // The state array holds the four parameters followed by the method's locals, so
                // the handler sees how far processing got; the size and every slot index come from
                // ImageEventArgsLineSite.
                object[] state = ComponentManagerLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(2792));
                state[ImageEventArgsLineSite.DisposeTreeNode(2796)] = nextKeywords;
                state[ImageEventArgsLineSite.DisposeTreeNode(2800)] = childCategory;
                state[ImageEventArgsLineSite.DisposeTreeNode(2804)] = wrapper;
                state[ImageEventArgsLineSite.DisposeTreeNode(2808)] = nextNames;
                state[ImageEventArgsLineSite.DisposeTreeNode(2812)] = result;
                state[ImageEventArgsLineSite.DisposeTreeNode(2816)] = invokeArguments;
                state[ImageEventArgsLineSite.DisposeTreeNode(2820)] = machines;
                state[ImageEventArgsLineSite.DisposeTreeNode(2824)] = machineEnumerator;
                state[ImageEventArgsLineSite.DisposeTreeNode(2828)] = machine;
                state[ImageEventArgsLineSite.DisposeTreeNode(2832)] = item;
                state[ImageEventArgsLineSite.DisposeTreeNode(2836)] = created;
                state[ImageEventArgsLineSite.DisposeTreeNode(2840)] = owner;
                state[ImageEventArgsLineSite.DisposeTreeNode(2844)] = innerEnumerator;
                state[ImageEventArgsLineSite.DisposeTreeNode(2848)] = entry;
                state[ImageEventArgsLineSite.DisposeTreeNode(2852)] = disposable;
                state[ImageEventArgsLineSite.DisposeTreeNode(2856)] = joined;
                state[ImageEventArgsLineSite.DisposeTreeNode(2860)] = part;
                MethodManagerLineSite.DisposeTreeNode(ex, state);
                // A bare throw rethrows the same exception with its original stack trace after the
                // handler has run.
                throw;
            }
        }

        /// <summary>
        /// Supplies the context type the runtime binder uses for accessibility checks; it is
        /// fetched again each time a call site is created.
        /// </summary>
        private static Type BinderContext()
        {
            return ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
        }

        /// <summary>
        /// Builds one argument info per flag, in order, with the receiver first; an empty flags
        /// array gives an empty info array.
        /// </summary>
        private static CSharpArgumentInfo[] ArgumentInfos(params int[] argumentFlags)
        {
            CSharpArgumentInfo[] infos = new CSharpArgumentInfo[argumentFlags.Length];
            for (int i = 0; i < argumentFlags.Length; i++)
            {
                // Every argument info gets the same name, taken from
                // LineStackLineSite.nextKeywords.
                infos[i] = CSharpArgumentInfo.Create((CSharpArgumentInfoFlags)argumentFlags[i], LineStackLineSite.nextKeywords);
            }
            return infos;
        }

        /// <summary>
        /// Creates a new call site on every call, so no binding cache carries over between calls;
        /// the single argument info describes the target.
        /// </summary>
        private static object GetMember(object target, string name, int binderFlags, int argumentFlags)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(DynamicBinder.GetMember((CSharpBinderFlags)binderFlags, name, BinderContext(), ArgumentInfos(argumentFlags)));
            return site.Target(site, target);
        }

        /// <summary>
        /// The null type-argument list and the single argument info make this a call with no
        /// arguments and no generic type arguments on target.
        /// </summary>
        private static object InvokeMember(object target, string name, int binderFlags, int argumentFlags)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(DynamicBinder.InvokeMember((CSharpBinderFlags)binderFlags, name, null, BinderContext(), ArgumentInfos(argumentFlags)));
            return site.Target(site, target);
        }

        /// <summary>
        /// Converts through the binder rather than a cast, so conversions defined on the runtime
        /// type can apply; the binder flags decide whether the conversion is explicit.
        /// </summary>
        private static string ConvertToString(object value, int binderFlags)
        {
            CallSite<Func<CallSite, object, string>> site = CallSite<Func<CallSite, object, string>>.Create(DynamicBinder.Convert((CSharpBinderFlags)binderFlags, typeof(string), BinderContext()));
            return site.Target(site, value);
        }

        /// <summary>
        /// A value whose runtime type has no conversion to IEnumerable throws a
        /// RuntimeBinderException here.
        /// </summary>
        private static IEnumerable ConvertToEnumerable(object value, int binderFlags)
        {
            CallSite<Func<CallSite, object, IEnumerable>> site = CallSite<Func<CallSite, object, IEnumerable>>.Create(DynamicBinder.Convert((CSharpBinderFlags)binderFlags, typeof(IEnumerable), BinderContext()));
            return site.Target(site, value);
        }

        /// <summary>
        /// left is typed string in the delegate signature, and leftFlags decide whether the binder
        /// uses that compile-time type or the runtime type.
        /// </summary>
        private static object AddStringAndObject(string left, object right, int binderFlags, int operation, int leftFlags, int rightFlags)
        {
            CallSite<Func<CallSite, string, object, object>> site = CallSite<Func<CallSite, string, object, object>>.Create(DynamicBinder.BinaryOperation((CSharpBinderFlags)binderFlags, (System.Linq.Expressions.ExpressionType)operation, BinderContext(), ArgumentInfos(leftFlags, rightFlags)));
            return site.Target(site, left, right);
        }

        /// <summary>
        /// Same as the helper above, with the string operand on the right.
        /// </summary>
        private static object AddObjectAndString(object left, string right, int binderFlags, int operation, int leftFlags, int rightFlags)
        {
            CallSite<Func<CallSite, object, string, object>> site = CallSite<Func<CallSite, object, string, object>>.Create(DynamicBinder.BinaryOperation((CSharpBinderFlags)binderFlags, (System.Linq.Expressions.ExpressionType)operation, BinderContext(), ArgumentInfos(leftFlags, rightFlags)));
            return site.Target(site, left, right);
        }

        /// <summary>
        /// The delegate returns nothing, so any return value of the bound member is discarded; the
        /// three flags describe the dictionary, the key and the value, in that order.
        /// </summary>
        private static void InvokeOnDictionary(Dictionary<string, string> target, string name, string key, object value, int binderFlags, int targetFlags, int keyFlags, int valueFlags)
        {
            CallSite<Action<CallSite, Dictionary<string, string>, string, object>> site = CallSite<Action<CallSite, Dictionary<string, string>, string, object>>.Create(DynamicBinder.InvokeMember((CSharpBinderFlags)binderFlags, name, null, BinderContext(), ArgumentInfos(targetFlags, keyFlags, valueFlags)));
            site.Target(site, target, key, value);
        }

        /// <summary>
        /// The Type is the receiver; typeFlags decide whether the binder treats it as a static type
        /// or as a Type instance.
        /// </summary>
        private static void InvokeStatic(Type type, string name, object value, int binderFlags, int typeFlags, int valueFlags)
        {
            CallSite<Action<CallSite, Type, object>> site = CallSite<Action<CallSite, Type, object>>.Create(DynamicBinder.InvokeMember((CSharpBinderFlags)binderFlags, name, null, BinderContext(), ArgumentInfos(typeFlags, valueFlags)));
            site.Target(site, type, value);
        }
    }
}
