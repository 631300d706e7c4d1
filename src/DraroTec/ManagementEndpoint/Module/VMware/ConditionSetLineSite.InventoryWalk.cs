/*
 * Calls a member on nextKeywords, walks the collection it returns, and for each item derives three
 * values through chains of dynamic member reads, storing them in nextNames, handlerHandle and
 * idInstance on this instance. For each item it also walks a nested collection and copies a value
 * from the first entry that passes a comparison into captionCount. Each dynamic operation goes
 * through a binder site built the first time it is needed and kept in a slot on PathSiteLineSite,
 * so later calls reuse the bound sites. Enumerators are released in finally blocks, an inner catch
 * absorbs failures by setting a boolean, and an outer catch hands the arguments and locals to
 * MethodManagerLineSite before rethrowing.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.CSharp.RuntimeBinder;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed partial class ConditionSetLineSite : PluginInvokerLineSite
    {
        /// <summary>
        /// Results come back only through fields of this instance, not a return value. The fields
        /// written in the loop are overwritten for each outer item, so after a normal finish
        /// nextNames, handlerHandle and idInstance reflect the last item, while captionCount keeps
        /// the value from the latest item that had a matching entry, or its earlier value if none
        /// did. If the outer collection is empty, none of these four fields change.
        /// </summary>
        private void DisposeTreeNode(object nextKeywords, Assembly childCategory)
        {
            // Every local is declared and set to null before the try blocks so the outer catch can
            // still read them; whichever were reached before a failure go into the error state,
            // and the rest stay null.
            NameValueCollection settings = null;
            object[] arguments = null;
            object result = null;
            IEnumerator outerEnumerator = null;
            object item = null;
            IEnumerator innerEnumerator = null;
            object entry = null;
            // One disposable local serves both finally blocks, so after a failure it holds
            // whichever enumerator's disposable form was fetched last.
            IDisposable disposable = null;
            // The outer try only sees exceptions that escape the inner catch, and that catch takes
            // every Exception raised by the main work; what can reach here is a failure raised
            // while the inner catch itself runs.
            try
            {
                try
                {
                    // The collection from PartitionTableLineSite is placed in the argument array
                    // below, so the invoked member receives it as one of its arguments.
                    settings = PartitionTableLineSite.DisposeTreeNode();
                    // The array's size comes from ImageEventArgsLineSite, like every index, count
                    // and flag value in this method, each looked up by a numeric key rather than
                    // written as a literal.
                    object[] invokeArguments = ComponentManagerLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(5852));
                    // One slot receives a value PathTableLineSite derives from childCategory and a
                    // looked-up string; another slot, on the next line, receives settings.
                    invokeArguments[ImageEventArgsLineSite.DisposeTreeNode(5856)] = PathTableLineSite.DisposeTreeNode(childCategory, AddinTokenLineSite.DisposeTreeNode(5487));
                    invokeArguments[ImageEventArgsLineSite.DisposeTreeNode(5860)] = settings;
                    arguments = invokeArguments;
                    // ReferenceTableLineSite gets a type taken from nextKeywords, a looked-up
                    // member name, BindingFlags, a null binder, nextKeywords itself as target and
                    // the argument array; the returned object is the collection walked below.
                    result = ReferenceTableLineSite.DisposeTreeNode(ConnectionLayoutLineSite.DisposeTreeNode(nextKeywords), AddinTokenLineSite.DisposeTreeNode(172), (BindingFlags)ImageEventArgsLineSite.DisposeTreeNode(5864), null, nextKeywords, arguments);
                    // Each "if the slot is null, build it" block fills a slot on PathSiteLineSite
                    // once; because the slot lives outside this instance, later calls and later
                    // loop iterations skip the build and reuse the bound site. This one is a
                    // conversion binder whose target type comes from QueueQueueLineSite.
                    if (PathSiteLineSite.fq == null)
                    {
                        PathSiteLineSite.fq = OutlineSettingsLineSite.DisposeTreeNode(WindowFactoryLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(5868), ClientTreeLineSite.DisposeTreeNode(QueueQueueLineSite.DisposeTreeNode()), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode())));
                    }
                    // ControlSiteLineSite receives a site's Target delegate together with the site
                    // itself and the value to convert, which is how a dynamic call site is called;
                    // DriveSetLineSite then yields the IEnumerator the outer loop walks.
                    outerEnumerator = DriveSetLineSite.DisposeTreeNode(ControlSiteLineSite.DisposeTreeNode(PathSiteLineSite.fq.Target, PathSiteLineSite.fq, result));
                    // This try/finally, together with the loop condition and current-item read,
                    // follows the steps a foreach produces, so the outer enumerator is released
                    // even when handling an item throws.
                    try
                    {
                        // The walk continues while ToolbarEventArgsLineSite reports true for the
                        // enumerator and ends as soon as it reports false.
                        while (ToolbarEventArgsLineSite.DisposeTreeNode(outerEnumerator))
                        {
                            // item is the value every derived field in this iteration is read
                            // from; it is also kept for the error state.
                            item = FileCollectionLineSite.DisposeTreeNode(outerEnumerator);
                            // Sites for the nextNames value: a conversion whose target type comes
                            // from ResourceHelperLineSite, a two-operand operation, and three
                            // member reads, all bound with the context type from
                            // MenuItemTreeLineSite.
                            if (PathSiteLineSite.fg == null)
                            {
                                PathSiteLineSite.fg = PaneProviderLineSite.DisposeTreeNode(WindowFactoryLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(5872), ClientTreeLineSite.DisposeTreeNode(ResourceHelperLineSite.DisposeTreeNode()), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode())));
                            }
                            // Each site's Target and the site are captured into locals as soon as
                            // the site is ready, then passed in pairs to the nested call that
                            // produces the field value.
                            var namesConvertTarget = PathSiteLineSite.fg.Target;
                            var namesConvertSite = PathSiteLineSite.fg;
                            // This binder takes an ExpressionType and two argument infos, one per
                            // operand; at the assignment below it combines the end of the read
                            // chain with a fixed literal.
                            if (PathSiteLineSite.ff == null)
                            {
                                int flags = ImageEventArgsLineSite.DisposeTreeNode(5876);
                                int operation = ImageEventArgsLineSite.DisposeTreeNode(5880);
                                Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(5884));
                                // Each argument info gets flags from a looked-up key and
                                // LineStackLineSite.nextKeywords as its second argument;
                                // two-operand sites fill two infos, member reads fill one.
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(5888)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(5892), LineStackLineSite.nextKeywords);
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(5896)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(5900), LineStackLineSite.nextKeywords);
                                PathSiteLineSite.ff = ProcessSetLineSite.DisposeTreeNode(ToolbarEditorLineSite.DisposeTreeNode((CSharpBinderFlags)flags, (ExpressionType)operation, context, argumentInfos));
                            }
                            var namesConcatTarget = PathSiteLineSite.ff.Target;
                            var namesConcatSite = PathSiteLineSite.ff;
                            // Member-read binder whose name comes from AddinTokenLineSite key
                            // 4940; it is the outermost read of the chain for nextNames.
                            if (PathSiteLineSite.wrapper == null)
                            {
                                int flags = ImageEventArgsLineSite.DisposeTreeNode(5904);
                                string memberName = AddinTokenLineSite.DisposeTreeNode(4940);
                                Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(5908));
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(5912)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(5916), LineStackLineSite.nextKeywords);
                                PathSiteLineSite.wrapper = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)flags, memberName, context, argumentInfos));
                            }
                            var wrapperTarget = PathSiteLineSite.wrapper.Target;
                            var wrapperSite = PathSiteLineSite.wrapper;
                            // Member-read binder for key 5530; the middle read of the nextNames
                            // chain.
                            if (PathSiteLineSite.childCategory == null)
                            {
                                int flags = ImageEventArgsLineSite.DisposeTreeNode(5920);
                                string memberName = AddinTokenLineSite.DisposeTreeNode(5530);
                                Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(5924));
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(5928)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(5932), LineStackLineSite.nextKeywords);
                                PathSiteLineSite.childCategory = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)flags, memberName, context, argumentInfos));
                            }
                            var childCategoryTarget = PathSiteLineSite.childCategory.Target;
                            var childCategorySite = PathSiteLineSite.childCategory;
                            // Member-read binder for key 4699; the first read applied to item in
                            // the nextNames chain.
                            if (PathSiteLineSite.nextKeywords == null)
                            {
                                int flags = ImageEventArgsLineSite.DisposeTreeNode(5936);
                                string memberName = AddinTokenLineSite.DisposeTreeNode(4699);
                                Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(5940));
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(5944)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(5948), LineStackLineSite.nextKeywords);
                                PathSiteLineSite.nextKeywords = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)flags, memberName, context, argumentInfos));
                            }
                            // Evaluated inside out: item is read through key 4699, then 5530, then
                            // 4940; that result and the literal go through the two-operand site,
                            // and the conversion site produces the value stored in nextNames.
                            this.nextNames = BuilderManagerLineSite.DisposeTreeNode(namesConvertTarget, namesConvertSite, MemoryStreamLineSite.DisposeTreeNode(namesConcatTarget, namesConcatSite, PageEventArgsLineSite.DisposeTreeNode(wrapperTarget, wrapperSite, PageEventArgsLineSite.DisposeTreeNode(childCategoryTarget, childCategorySite, PageEventArgsLineSite.DisposeTreeNode(PathSiteLineSite.nextKeywords.Target, PathSiteLineSite.nextKeywords, item))), ""));
                            // Sites for handlerHandle follow the same pattern as those for
                            // nextNames: conversion, two-operand operation, three member reads.
                            if (PathSiteLineSite.fi == null)
                            {
                                PathSiteLineSite.fi = PaneProviderLineSite.DisposeTreeNode(WindowFactoryLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(5952), ClientTreeLineSite.DisposeTreeNode(ResourceHelperLineSite.DisposeTreeNode()), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode())));
                            }
                            var handleConvertTarget = PathSiteLineSite.fi.Target;
                            var handleConvertSite = PathSiteLineSite.fi;
                            if (PathSiteLineSite.fh == null)
                            {
                                int flags = ImageEventArgsLineSite.DisposeTreeNode(5956);
                                int operation = ImageEventArgsLineSite.DisposeTreeNode(5960);
                                Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(5964));
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(5968)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(5972), LineStackLineSite.nextKeywords);
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(5976)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(5980), LineStackLineSite.nextKeywords);
                                PathSiteLineSite.fh = ProcessSetLineSite.DisposeTreeNode(ToolbarEditorLineSite.DisposeTreeNode((CSharpBinderFlags)flags, (ExpressionType)operation, context, argumentInfos));
                            }
                            var handleConcatTarget = PathSiteLineSite.fh.Target;
                            var handleConcatSite = PathSiteLineSite.fh;
                            // Outermost read of the handlerHandle chain, key 5545; the only step
                            // in which this chain differs from the nextNames chain.
                            if (PathSiteLineSite.idInstance == null)
                            {
                                int flags = ImageEventArgsLineSite.DisposeTreeNode(5984);
                                string memberName = AddinTokenLineSite.DisposeTreeNode(5545);
                                Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(5988));
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(5992)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(5996), LineStackLineSite.nextKeywords);
                                PathSiteLineSite.idInstance = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)flags, memberName, context, argumentInfos));
                            }
                            var idInstanceTarget = PathSiteLineSite.idInstance.Target;
                            var idInstanceSite = PathSiteLineSite.idInstance;
                            // Middle read, key 5530, the same name as the middle read for
                            // nextNames but a separate slot.
                            if (PathSiteLineSite.handlerHandle == null)
                            {
                                int flags = ImageEventArgsLineSite.DisposeTreeNode(6000);
                                string memberName = AddinTokenLineSite.DisposeTreeNode(5530);
                                Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6004));
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6008)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6012), LineStackLineSite.nextKeywords);
                                PathSiteLineSite.handlerHandle = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)flags, memberName, context, argumentInfos));
                            }
                            var handlerHandleTarget = PathSiteLineSite.handlerHandle.Target;
                            var handlerHandleSite = PathSiteLineSite.handlerHandle;
                            // First read on item, key 4699, again the same name as in the
                            // nextNames chain.
                            if (PathSiteLineSite.nextNames == null)
                            {
                                int flags = ImageEventArgsLineSite.DisposeTreeNode(6016);
                                string memberName = AddinTokenLineSite.DisposeTreeNode(4699);
                                Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6020));
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6024)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6028), LineStackLineSite.nextKeywords);
                                PathSiteLineSite.nextNames = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)flags, memberName, context, argumentInfos));
                            }
                            // The chain is item, then key 4699, then 5530, then 5545, followed by
                            // the two-operand site with the literal and the conversion; the result
                            // goes into handlerHandle.
                            this.handlerHandle = BuilderManagerLineSite.DisposeTreeNode(handleConvertTarget, handleConvertSite, MemoryStreamLineSite.DisposeTreeNode(handleConcatTarget, handleConcatSite, PageEventArgsLineSite.DisposeTreeNode(idInstanceTarget, idInstanceSite, PageEventArgsLineSite.DisposeTreeNode(handlerHandleTarget, handlerHandleSite, PageEventArgsLineSite.DisposeTreeNode(PathSiteLineSite.nextNames.Target, PathSiteLineSite.nextNames, item))), ""));
                            // Sites for idInstance, the third value built from item in the same
                            // way.
                            if (PathSiteLineSite.fk == null)
                            {
                                PathSiteLineSite.fk = PaneProviderLineSite.DisposeTreeNode(WindowFactoryLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6032), ClientTreeLineSite.DisposeTreeNode(ResourceHelperLineSite.DisposeTreeNode()), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode())));
                            }
                            var idConvertTarget = PathSiteLineSite.fk.Target;
                            var idConvertSite = PathSiteLineSite.fk;
                            if (PathSiteLineSite.fj == null)
                            {
                                int flags = ImageEventArgsLineSite.DisposeTreeNode(6036);
                                int operation = ImageEventArgsLineSite.DisposeTreeNode(6040);
                                Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6044));
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6048)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6052), LineStackLineSite.nextKeywords);
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6056)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6060), LineStackLineSite.nextKeywords);
                                PathSiteLineSite.fj = ProcessSetLineSite.DisposeTreeNode(ToolbarEditorLineSite.DisposeTreeNode((CSharpBinderFlags)flags, (ExpressionType)operation, context, argumentInfos));
                            }
                            var idConcatTarget = PathSiteLineSite.fj.Target;
                            var idConcatSite = PathSiteLineSite.fj;
                            // Outermost read of the idInstance chain, key 1076.
                            if (PathSiteLineSite.lastId == null)
                            {
                                int flags = ImageEventArgsLineSite.DisposeTreeNode(6064);
                                string memberName = AddinTokenLineSite.DisposeTreeNode(1076);
                                Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6068));
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6072)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6076), LineStackLineSite.nextKeywords);
                                PathSiteLineSite.lastId = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)flags, memberName, context, argumentInfos));
                            }
                            var lastIdTarget = PathSiteLineSite.lastId.Target;
                            var lastIdSite = PathSiteLineSite.lastId;
                            // Middle read, key 5530, as in the other two chains.
                            if (PathSiteLineSite.childUrl == null)
                            {
                                int flags = ImageEventArgsLineSite.DisposeTreeNode(6080);
                                string memberName = AddinTokenLineSite.DisposeTreeNode(5530);
                                Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6084));
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6088)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6092), LineStackLineSite.nextKeywords);
                                PathSiteLineSite.childUrl = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)flags, memberName, context, argumentInfos));
                            }
                            var childUrlTarget = PathSiteLineSite.childUrl.Target;
                            var childUrlSite = PathSiteLineSite.childUrl;
                            // First read on item, key 4699, as in the other two chains.
                            if (PathSiteLineSite.captionCount == null)
                            {
                                int flags = ImageEventArgsLineSite.DisposeTreeNode(6096);
                                string memberName = AddinTokenLineSite.DisposeTreeNode(4699);
                                Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6100));
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6104)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6108), LineStackLineSite.nextKeywords);
                                PathSiteLineSite.captionCount = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)flags, memberName, context, argumentInfos));
                            }
                            // The chain is item, then key 4699, then 5530, then 1076; all three
                            // stored values share the same two-step path from item and differ only
                            // in the last read.
                            this.idInstance = BuilderManagerLineSite.DisposeTreeNode(idConvertTarget, idConvertSite, MemoryStreamLineSite.DisposeTreeNode(idConcatTarget, idConcatSite, PageEventArgsLineSite.DisposeTreeNode(lastIdTarget, lastIdSite, PageEventArgsLineSite.DisposeTreeNode(childUrlTarget, childUrlSite, PageEventArgsLineSite.DisposeTreeNode(PathSiteLineSite.captionCount.Target, PathSiteLineSite.captionCount, item))), ""));
                            // A conversion binder built like the one for result, with the target
                            // type from QueueQueueLineSite, applied here to a member of the item
                            // so it can be enumerated.
                            if (PathSiteLineSite.fp == null)
                            {
                                PathSiteLineSite.fp = OutlineSettingsLineSite.DisposeTreeNode(WindowFactoryLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6112), ClientTreeLineSite.DisposeTreeNode(QueueQueueLineSite.DisposeTreeNode()), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode())));
                            }
                            var entriesTarget = PathSiteLineSite.fp.Target;
                            var entriesSite = PathSiteLineSite.fp;
                            // Member read for key 5556, applied after the read below; it yields
                            // the nested collection.
                            if (PathSiteLineSite.version == null)
                            {
                                int flags = ImageEventArgsLineSite.DisposeTreeNode(6116);
                                string memberName = AddinTokenLineSite.DisposeTreeNode(5556);
                                Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6120));
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6124)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6128), LineStackLineSite.nextKeywords);
                                PathSiteLineSite.version = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)flags, memberName, context, argumentInfos));
                            }
                            var versionTarget = PathSiteLineSite.version.Target;
                            var versionSite = PathSiteLineSite.version;
                            // Member read for key 4699, the first read on item for the nested
                            // collection.
                            if (PathSiteLineSite.reasonID == null)
                            {
                                int flags = ImageEventArgsLineSite.DisposeTreeNode(6132);
                                string memberName = AddinTokenLineSite.DisposeTreeNode(4699);
                                Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6136));
                                argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6140)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6144), LineStackLineSite.nextKeywords);
                                PathSiteLineSite.reasonID = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)flags, memberName, context, argumentInfos));
                            }
                            // item is read through key 4699 and then 5556, converted, and a new
                            // IEnumerator is taken from it; this happens once for every outer
                            // item.
                            innerEnumerator = DriveSetLineSite.DisposeTreeNode(ControlSiteLineSite.DisposeTreeNode(entriesTarget, entriesSite, PageEventArgsLineSite.DisposeTreeNode(versionTarget, versionSite, PageEventArgsLineSite.DisposeTreeNode(PathSiteLineSite.reasonID.Target, PathSiteLineSite.reasonID, item))));
                            // Inner foreach-style walk; its finally releases the inner enumerator
                            // before the outer loop moves on, including after the break below.
                            try
                            {
                                // An empty nested collection ends this loop at once and leaves
                                // captionCount unchanged for this item.
                                while (ToolbarEventArgsLineSite.DisposeTreeNode(innerEnumerator))
                                {
                                    // entry is kept in a method-level local so the error state can
                                    // report the entry being processed when a failure occurred.
                                    entry = FileCollectionLineSite.DisposeTreeNode(innerEnumerator);
                                    // This binder takes an ExpressionType and a single argument
                                    // info, so it applies a one-operand operation; it is built by
                                    // a different pair of helpers from the two-operand sites.
                                    if (PathSiteLineSite.fm == null)
                                    {
                                        int flags = ImageEventArgsLineSite.DisposeTreeNode(6148);
                                        int operation = ImageEventArgsLineSite.DisposeTreeNode(6152);
                                        Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                        CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6156));
                                        argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6160)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6164), LineStackLineSite.nextKeywords);
                                        PathSiteLineSite.fm = DockingPaneTreeLineSite.DisposeTreeNode(ControlTableLineSite.DisposeTreeNode((CSharpBinderFlags)flags, (ExpressionType)operation, context, argumentInfos));
                                    }
                                    var isTrueTarget = PathSiteLineSite.fm.Target;
                                    var isTrueSite = PathSiteLineSite.fm;
                                    // Two-operand binder used below to combine the entry's
                                    // key-5409 member with the string from key 5569.
                                    if (PathSiteLineSite.fl == null)
                                    {
                                        int flags = ImageEventArgsLineSite.DisposeTreeNode(6168);
                                        int operation = ImageEventArgsLineSite.DisposeTreeNode(6172);
                                        Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                        CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6176));
                                        argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6180)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6184), LineStackLineSite.nextKeywords);
                                        argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6188)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6192), LineStackLineSite.nextKeywords);
                                        PathSiteLineSite.fl = ProcessSetLineSite.DisposeTreeNode(ToolbarEditorLineSite.DisposeTreeNode((CSharpBinderFlags)flags, (ExpressionType)operation, context, argumentInfos));
                                    }
                                    var compareTarget = PathSiteLineSite.fl.Target;
                                    var compareSite = PathSiteLineSite.fl;
                                    // Member read for key 5409, the only value of entry that
                                    // decides whether it matches.
                                    if (PathSiteLineSite.generatorDisposed == null)
                                    {
                                        int flags = ImageEventArgsLineSite.DisposeTreeNode(6196);
                                        string memberName = AddinTokenLineSite.DisposeTreeNode(5409);
                                        Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                        CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6200));
                                        argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6204)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6208), LineStackLineSite.nextKeywords);
                                        PathSiteLineSite.generatorDisposed = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)flags, memberName, context, argumentInfos));
                                    }
                                    // LineQueueLineSite turns the one-operand site's result into
                                    // the bool this if needs. For example, with three entries
                                    // where only the second matches, the first is skipped, the
                                    // second sets captionCount and the third is never read.
                                    if (LineQueueLineSite.DisposeTreeNode(isTrueTarget, isTrueSite, MemoryStreamLineSite.DisposeTreeNode(compareTarget, compareSite, PageEventArgsLineSite.DisposeTreeNode(PathSiteLineSite.generatorDisposed.Target, PathSiteLineSite.generatorDisposed, entry), AddinTokenLineSite.DisposeTreeNode(5569))))
                                    {
                                        // On a match, captionCount is built like the outer values
                                        // but from a single read of key 220 on the entry, then the
                                        // two-operand site with the literal, then a conversion
                                        // with the target type from ResourceHelperLineSite.
                                        if (PathSiteLineSite.fo == null)
                                        {
                                            PathSiteLineSite.fo = PaneProviderLineSite.DisposeTreeNode(WindowFactoryLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6212), ClientTreeLineSite.DisposeTreeNode(ResourceHelperLineSite.DisposeTreeNode()), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode())));
                                        }
                                        var captionConvertTarget = PathSiteLineSite.fo.Target;
                                        var captionConvertSite = PathSiteLineSite.fo;
                                        // Two-operand binder combining the key-220 value with the
                                        // literal before conversion.
                                        if (PathSiteLineSite.fn == null)
                                        {
                                            int flags = ImageEventArgsLineSite.DisposeTreeNode(6216);
                                            int operation = ImageEventArgsLineSite.DisposeTreeNode(6220);
                                            Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                            CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6224));
                                            argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6228)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6232), LineStackLineSite.nextKeywords);
                                            argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6236)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6240), LineStackLineSite.nextKeywords);
                                            PathSiteLineSite.fn = ProcessSetLineSite.DisposeTreeNode(ToolbarEditorLineSite.DisposeTreeNode((CSharpBinderFlags)flags, (ExpressionType)operation, context, argumentInfos));
                                        }
                                        var captionConcatTarget = PathSiteLineSite.fn.Target;
                                        var captionConcatSite = PathSiteLineSite.fn;
                                        // Member read for key 220 applied directly to entry, with
                                        // no intermediate reads.
                                        if (PathSiteLineSite.addressCache == null)
                                        {
                                            int flags = ImageEventArgsLineSite.DisposeTreeNode(6244);
                                            string memberName = AddinTokenLineSite.DisposeTreeNode(220);
                                            Type context = ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode());
                                            CSharpArgumentInfo[] argumentInfos = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6248));
                                            argumentInfos[ImageEventArgsLineSite.DisposeTreeNode(6252)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6256), LineStackLineSite.nextKeywords);
                                            PathSiteLineSite.addressCache = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)flags, memberName, context, argumentInfos));
                                        }
                                        this.captionCount = BuilderManagerLineSite.DisposeTreeNode(captionConvertTarget, captionConvertSite, MemoryStreamLineSite.DisposeTreeNode(captionConcatTarget, captionConcatSite, PageEventArgsLineSite.DisposeTreeNode(PathSiteLineSite.addressCache.Target, PathSiteLineSite.addressCache, entry), ""));
                                        // break leaves only the inner loop, so only the first
                                        // matching entry of each item counts and the outer walk
                                        // continues with the next item.
                                        break;
                                    }
                                }
                            }
                            finally
                            {
                                // EmulatorOptionsLineSite gives a disposable form of the inner
                                // enumerator; when it returns null nothing is disposed, as in a
                                // foreach.
                                disposable = EmulatorOptionsLineSite.DisposeTreeNode(innerEnumerator);
                                if (disposable != null)
                                {
                                    LineFactoryLineSite.DisposeTreeNode(disposable);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Same release step for the outer enumerator, run when the outer walk ends
                        // normally or by an exception.
                        disposable = EmulatorOptionsLineSite.DisposeTreeNode(outerEnumerator);
                        if (disposable != null)
                        {
                            LineFactoryLineSite.DisposeTreeNode(disposable);
                        }
                    }
                    // Reached only after both walks and both finally blocks complete without an
                    // exception; a boolean field is set from a looked-up value compared with zero.
                    t = ImageEventArgsLineSite.DisposeTreeNode(6260) != 0;
                }
                catch (Exception)
                {
                    // Any exception from the work above, including from the dispose calls, ends
                    // here and is not rethrown; a different boolean field is set the same way, and
                    // fields assigned earlier keep the values they had before the failure.
                    u = ImageEventArgsLineSite.DisposeTreeNode(6264) != 0;
                }
            }
            catch (Exception exception)
            {
                // Builds an object array holding this, both parameters and every local, capturing
                // how far the method got; locals never reached are still null.
                object[] state = ComponentManagerLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6268));
                state[ImageEventArgsLineSite.DisposeTreeNode(6272)] = this;
                state[ImageEventArgsLineSite.DisposeTreeNode(6276)] = nextKeywords;
                state[ImageEventArgsLineSite.DisposeTreeNode(6280)] = childCategory;
                state[ImageEventArgsLineSite.DisposeTreeNode(6284)] = settings;
                state[ImageEventArgsLineSite.DisposeTreeNode(6288)] = arguments;
                state[ImageEventArgsLineSite.DisposeTreeNode(6292)] = result;
                state[ImageEventArgsLineSite.DisposeTreeNode(6296)] = outerEnumerator;
                state[ImageEventArgsLineSite.DisposeTreeNode(6300)] = item;
                state[ImageEventArgsLineSite.DisposeTreeNode(6304)] = innerEnumerator;
                state[ImageEventArgsLineSite.DisposeTreeNode(6308)] = entry;
                state[ImageEventArgsLineSite.DisposeTreeNode(6312)] = disposable;
                // MethodManagerLineSite receives the exception and the state array before the
                // rethrow.
                MethodManagerLineSite.DisposeTreeNode(exception, state);
                // A bare throw rethrows the same exception object with its original stack trace,
                // so callers still see the failure after it has been passed on.
                throw;
            }
        }
    }
}
