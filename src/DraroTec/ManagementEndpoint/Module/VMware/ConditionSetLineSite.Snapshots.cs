/*
 * Counts, through C# dynamic binding, the snapshot entries of a virtual machine object and the
 * nested entries of a list. Each dynamic step uses a CallSite that is created on first use, stored
 * in a static field of a nested holder class and reused on later calls. GetSnapshotCounter reads a
 * member from the vm, reads a further member from the result unless it is null, and passes that to
 * an invoked member. GetChilds walks a list, doing the same for each element and adding up the
 * results. Both rethrow any exception after handing it and their locals to a MethodManagerLineSite
 * routine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
sealed partial class ConditionSetLineSite : PluginInvokerLineSite
{
    /// <summary>
    /// Returns an int built from a start value plus the result of one dynamically invoked member,
    /// which is applied to this object and the vm's nested entries. The vm is typed object, so
    /// every member access below is bound at run time.
    /// </summary>
    int GetSnapshotCounter (object vm){
        // Declared outside the try so that the catch block can pass the value reached so far to
        // the handler; the same holds for snapshot.
        int count = default(int);
        object snapshot = default(object);
        try {
            // The start value that the invoked member's result is combined with at the end of the
            // method.
            count = ImageEventArgsLineSite.DisposeTreeNode(6316);
            // Each site field below is checked for null before it is built, so the binder objects
            // are made once and later calls skip straight to the dynamic calls further down. ft is
            // built from flags and two types, the same argument shape as Binder.Convert, and it
            // turns the final total into the method's int result.
            if ((ConditionSetLineSite.QueueEditorLineSite.ft == null)) {
                ConditionSetLineSite.QueueEditorLineSite.ft = AddinSiteLineSite.DisposeTreeNode(WindowFactoryLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6320), ClientTreeLineSite.DisposeTreeNode(PaneInfoLineSite.DisposeTreeNode()), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode())));
            }
            // fs gets an ExpressionType and two argument infos, the shape of a binary operation,
            // and it joins the start value with the invoked member's result.
            if ((ConditionSetLineSite.QueueEditorLineSite.fs == null)) {
                // The array length and each slot index come from
                // ImageEventArgsLineSite.DisposeTreeNode, and every slot is filled before the
                // array goes to the binder.
                CSharpArgumentInfo[] sumArguments = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6332));
                sumArguments[ImageEventArgsLineSite.DisposeTreeNode(6336)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6340), LineStackLineSite.nextKeywords);
                sumArguments[ImageEventArgsLineSite.DisposeTreeNode(6344)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6348), LineStackLineSite.nextKeywords);
                ConditionSetLineSite.QueueEditorLineSite.fs = DeploymentSerializerLineSite.DisposeTreeNode(ToolbarEditorLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6324), (ExpressionType)ImageEventArgsLineSite.DisposeTreeNode(6328), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode()), sumArguments));
            }
            // fr is built with a member name from AddinTokenLineSite, a null type-argument list
            // and two argument infos, the shape of Binder.InvokeMember, where the first argument
            // is the receiver. The same name source value is used for fw in GetChilds.
            if ((ConditionSetLineSite.QueueEditorLineSite.fr == null)) {
                CSharpArgumentInfo[] invokeArguments = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6356));
                invokeArguments[ImageEventArgsLineSite.DisposeTreeNode(6360)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6364), LineStackLineSite.nextKeywords);
                invokeArguments[ImageEventArgsLineSite.DisposeTreeNode(6368)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6372), LineStackLineSite.nextKeywords);
                ConditionSetLineSite.QueueEditorLineSite.fr = NodeLayoutLineSite.DisposeTreeNode(ActivityConverterLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6352), AddinTokenLineSite.DisposeTreeNode(5620), null, ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode()), invokeArguments));
            }
            // This site reads a single named member from one operand and is the first one used,
            // applied to the vm.
            if ((ConditionSetLineSite.QueueEditorLineSite.nextKeywords == null)) {
                CSharpArgumentInfo[] snapshotArguments = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6380));
                snapshotArguments[ImageEventArgsLineSite.DisposeTreeNode(6384)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6388), LineStackLineSite.nextKeywords);
                ConditionSetLineSite.QueueEditorLineSite.nextKeywords = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6376), AddinTokenLineSite.DisposeTreeNode(5639), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode()), snapshotArguments));
            }
            // The site's Target and the site itself are passed together, following the DLR rule
            // that a CallSite's Target delegate takes its own site as its first argument.
            snapshot = PageEventArgsLineSite.DisposeTreeNode(ConditionSetLineSite.QueueEditorLineSite.nextKeywords.Target, ConditionSetLineSite.QueueEditorLineSite.nextKeywords, vm);
            object children;
            // When the vm yields null, a shared value from DialogServiceLineSite stands in for the
            // children, so childCategory is never bound against a null receiver.
            if ((snapshot == null)) {
                children = DialogServiceLineSite.nextKeywords;
            }
            else {
                // childCategory reads a second named member, which is applied to the non-null
                // result of the first read.
                if ((ConditionSetLineSite.QueueEditorLineSite.childCategory == null)) {
                    CSharpArgumentInfo[] childArguments = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6396));
                    childArguments[ImageEventArgsLineSite.DisposeTreeNode(6400)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6404), LineStackLineSite.nextKeywords);
                    ConditionSetLineSite.QueueEditorLineSite.childCategory = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6392), AddinTokenLineSite.DisposeTreeNode(5656), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode()), childArguments));
                }
                children = PageEventArgsLineSite.DisposeTreeNode(ConditionSetLineSite.QueueEditorLineSite.childCategory.Target, ConditionSetLineSite.QueueEditorLineSite.childCategory, snapshot);
            }
            // Invokes the member bound by fr with this object as receiver and the children as its
            // argument, and keeps the result as a dynamic object.
            object childCount = LineOptionsLineSite.DisposeTreeNode(ConditionSetLineSite.QueueEditorLineSite.fr.Target, ConditionSetLineSite.QueueEditorLineSite.fr, this, children);
            // Combines the int start value with the dynamic result; the outcome stays dynamic
            // until ft converts it.
            object total = PackageTokenLineSite.DisposeTreeNode(ConditionSetLineSite.QueueEditorLineSite.fs.Target, ConditionSetLineSite.QueueEditorLineSite.fs, count, childCount);
            // If the combined value cannot be converted to int, the binder throws at run time and
            // the catch block below receives the exception.
            return SolutionStackLineSite.DisposeTreeNode(ConditionSetLineSite.QueueEditorLineSite.ft.Target, ConditionSetLineSite.QueueEditorLineSite.ft, total);
        }
        catch (Exception ex) {
	           		// The handler gets the exception, the receiver, the input and the locals; the
	           		// bare throw then rethrows the same exception with its stack trace intact.
	           		MethodManagerLineSite.QuoteRegistry(ex, (object)this, vm, (object)count, snapshot);
            throw;
        }
    }
    /// <summary>
    /// Returns a count for a dynamic list. It returns a fixed value early when a test on the list
    /// passes. Otherwise it adds up one invoked result per element and combines that sum with a
    /// count read from the list itself.
    /// </summary>
    int GetChilds (object list){
        int count = default(int);
        IEnumerator enumerator = default(IEnumerator);
        object child = default(object);
        IDisposable disposable = default(IDisposable);
        try {
            // fu is built with an ExpressionType and a single argument info, the shape of a unary
            // operation, and its result is read as a bool that decides the early return.
            if ((ConditionSetLineSite.OutlineSerializerLineSite.fu == null)) {
                CSharpArgumentInfo[] testArguments = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6416));
                testArguments[ImageEventArgsLineSite.DisposeTreeNode(6420)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6424), LineStackLineSite.nextKeywords);
                ConditionSetLineSite.OutlineSerializerLineSite.fu = DockingPaneTreeLineSite.DisposeTreeNode(ControlTableLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6408), (ExpressionType)ImageEventArgsLineSite.DisposeTreeNode(6412), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode()), testArguments));
            }
            // This binary-operation site compares the list against the same shared
            // DialogServiceLineSite value that GetSnapshotCounter uses in place of null children.
            if ((ConditionSetLineSite.OutlineSerializerLineSite.nextKeywords == null)) {
                CSharpArgumentInfo[] compareArguments = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6436));
                compareArguments[ImageEventArgsLineSite.DisposeTreeNode(6440)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6444), LineStackLineSite.nextKeywords);
                compareArguments[ImageEventArgsLineSite.DisposeTreeNode(6448)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6452), LineStackLineSite.nextKeywords);
                ConditionSetLineSite.OutlineSerializerLineSite.nextKeywords = XmlFileStreamLineSite.DisposeTreeNode(ToolbarEditorLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6428), (ExpressionType)ImageEventArgsLineSite.DisposeTreeNode(6432), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode()), compareArguments));
            }
            // The outcome of the comparison stays dynamic until fu and LineQueueLineSite reduce it
            // to a bool.
            object isMissing = DomainDesignerLineSite.DisposeTreeNode(ConditionSetLineSite.OutlineSerializerLineSite.nextKeywords.Target, ConditionSetLineSite.OutlineSerializerLineSite.nextKeywords, list, DialogServiceLineSite.nextKeywords);
            // When the test passes, the list is never enumerated and no enumerator is created, so
            // the finally block below never runs for this path.
            if (LineQueueLineSite.DisposeTreeNode(ConditionSetLineSite.OutlineSerializerLineSite.fu.Target, ConditionSetLineSite.OutlineSerializerLineSite.fu, isMissing)) {
                return ImageEventArgsLineSite.DisposeTreeNode(6456);
            }
            // The running total starts here and is replaced, not added to, on every pass of the
            // loop.
            count = ImageEventArgsLineSite.DisposeTreeNode(6460);
            // fz converts the list to the type taken from QueueQueueLineSite before an enumerator
            // is requested from it. This site is stored in a field with its own name and does not
            // reuse fy or gb.
            if ((ConditionSetLineSite.OutlineSerializerLineSite.fz == null)) {
                ConditionSetLineSite.OutlineSerializerLineSite.fz = OutlineSettingsLineSite.DisposeTreeNode(WindowFactoryLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6464), ClientTreeLineSite.DisposeTreeNode(QueueQueueLineSite.DisposeTreeNode()), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode())));
            }
            // The enumerator is assigned inside the outer try, so if the conversion fails the
            // catch block still sees it as null.
            enumerator = DriveSetLineSite.DisposeTreeNode(ControlSiteLineSite.DisposeTreeNode(ConditionSetLineSite.OutlineSerializerLineSite.fz.Target, ConditionSetLineSite.OutlineSerializerLineSite.fz, list));
            try {
                // The loop advances and reads the enumerator only through helper calls. Each pass
                // reads the current element into child, which stays visible to the catch block.
                while (ToolbarEventArgsLineSite.DisposeTreeNode(enumerator)) {
                    child = FileCollectionLineSite.DisposeTreeNode(enumerator);
                    // The sites for the loop body are checked inside the loop. Only the first pass
                    // of the first call builds them.
                    if ((ConditionSetLineSite.OutlineSerializerLineSite.fy == null)) {
                        ConditionSetLineSite.OutlineSerializerLineSite.fy = AddinSiteLineSite.DisposeTreeNode(WindowFactoryLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6468), ClientTreeLineSite.DisposeTreeNode(PaneInfoLineSite.DisposeTreeNode()), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode())));
                    }
                    if ((ConditionSetLineSite.OutlineSerializerLineSite.fx == null)) {
                        CSharpArgumentInfo[] sumArguments = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6480));
                        sumArguments[ImageEventArgsLineSite.DisposeTreeNode(6484)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6488), LineStackLineSite.nextKeywords);
                        sumArguments[ImageEventArgsLineSite.DisposeTreeNode(6492)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6496), LineStackLineSite.nextKeywords);
                        ConditionSetLineSite.OutlineSerializerLineSite.fx = DeploymentSerializerLineSite.DisposeTreeNode(ToolbarEditorLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6472), (ExpressionType)ImageEventArgsLineSite.DisposeTreeNode(6476), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode()), sumArguments));
                    }
                    if ((ConditionSetLineSite.OutlineSerializerLineSite.fw == null)) {
                        CSharpArgumentInfo[] invokeArguments = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6504));
                        invokeArguments[ImageEventArgsLineSite.DisposeTreeNode(6508)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6512), LineStackLineSite.nextKeywords);
                        invokeArguments[ImageEventArgsLineSite.DisposeTreeNode(6516)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6520), LineStackLineSite.nextKeywords);
                        ConditionSetLineSite.OutlineSerializerLineSite.fw = NodeLayoutLineSite.DisposeTreeNode(ActivityConverterLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6500), AddinTokenLineSite.DisposeTreeNode(5620), null, ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode()), invokeArguments));
                    }
                    // fv reads a named member from the element, and its name comes from a
                    // different AddinTokenLineSite value than the reads in GetSnapshotCounter.
                    if ((ConditionSetLineSite.OutlineSerializerLineSite.fv == null)) {
                        CSharpArgumentInfo[] childArguments = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6528));
                        childArguments[ImageEventArgsLineSite.DisposeTreeNode(6532)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6536), LineStackLineSite.nextKeywords);
                        ConditionSetLineSite.OutlineSerializerLineSite.fv = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6524), AddinTokenLineSite.DisposeTreeNode(5689), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode()), childArguments));
                    }
                    // Unlike GetSnapshotCounter, there is no null check here: the member read from
                    // the element goes straight to the invoked member.
                    object grandChildren = PageEventArgsLineSite.DisposeTreeNode(ConditionSetLineSite.OutlineSerializerLineSite.fv.Target, ConditionSetLineSite.OutlineSerializerLineSite.fv, child);
                    // Applies the invoked member to this object and the element's entries,
                    // matching the call shape used for fr in GetSnapshotCounter.
                    object childCount = LineOptionsLineSite.DisposeTreeNode(ConditionSetLineSite.OutlineSerializerLineSite.fw.Target, ConditionSetLineSite.OutlineSerializerLineSite.fw, this, grandChildren);
                    // Adds the element's result to the running count with a binary-operation site.
                    // For example, a count of 2 and an element result of 3 give a total of 5.
                    object total = PackageTokenLineSite.DisposeTreeNode(ConditionSetLineSite.OutlineSerializerLineSite.fx.Target, ConditionSetLineSite.OutlineSerializerLineSite.fx, count, childCount);
                    // Converting the total back to int keeps count a plain int between passes, so
                    // each pass combines an int with a dynamic result.
                    count = SolutionStackLineSite.DisposeTreeNode(ConditionSetLineSite.OutlineSerializerLineSite.fy.Target, ConditionSetLineSite.OutlineSerializerLineSite.fy, total);
                }
            }
            finally {
                // The finally block asks for the enumerator as IDisposable and disposes it only
                // when it is one, whether the loop ends normally or by an exception.
                disposable = EmulatorOptionsLineSite.DisposeTreeNode(enumerator);
                if ((disposable != null)) {
                    LineFactoryLineSite.DisposeTreeNode(disposable);
                }
            }
            // These last sites combine the element sum with a value read from the list. As before,
            // each is built once and then reused.
            if ((ConditionSetLineSite.OutlineSerializerLineSite.gb == null)) {
                ConditionSetLineSite.OutlineSerializerLineSite.gb = AddinSiteLineSite.DisposeTreeNode(WindowFactoryLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6540), ClientTreeLineSite.DisposeTreeNode(PaneInfoLineSite.DisposeTreeNode()), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode())));
            }
            if ((ConditionSetLineSite.OutlineSerializerLineSite.ga == null)) {
                CSharpArgumentInfo[] totalArguments = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6552));
                totalArguments[ImageEventArgsLineSite.DisposeTreeNode(6556)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6560), LineStackLineSite.nextKeywords);
                totalArguments[ImageEventArgsLineSite.DisposeTreeNode(6564)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6568), LineStackLineSite.nextKeywords);
                ConditionSetLineSite.OutlineSerializerLineSite.ga = StoreEditorLineSite.DisposeTreeNode(ToolbarEditorLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6544), (ExpressionType)ImageEventArgsLineSite.DisposeTreeNode(6548), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode()), totalArguments));
            }
            // childCategory here is the field on OutlineSerializerLineSite, not the one on
            // QueueEditorLineSite, and it reads the member named by AddinTokenLineSite value 5724.
            if ((ConditionSetLineSite.OutlineSerializerLineSite.childCategory == null)) {
                CSharpArgumentInfo[] countArguments = PaneConverterLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(6576));
                countArguments[ImageEventArgsLineSite.DisposeTreeNode(6580)] = ToolboxTreeLineSite.DisposeTreeNode((CSharpArgumentInfoFlags)ImageEventArgsLineSite.DisposeTreeNode(6584), LineStackLineSite.nextKeywords);
                ConditionSetLineSite.OutlineSerializerLineSite.childCategory = RegistryLineSite.DisposeTreeNode(TreeNodeAttributeLineSite.DisposeTreeNode((CSharpBinderFlags)ImageEventArgsLineSite.DisposeTreeNode(6572), AddinTokenLineSite.DisposeTreeNode(5724), ClientTreeLineSite.DisposeTreeNode(MenuItemTreeLineSite.DisposeTreeNode()), countArguments));
            }
            // The member read from the list itself is the first operand, and the summed count is
            // the second.
            object listCount = PageEventArgsLineSite.DisposeTreeNode(ConditionSetLineSite.OutlineSerializerLineSite.childCategory.Target, ConditionSetLineSite.OutlineSerializerLineSite.childCategory, list);
            // ga is a binary-operation site with its own ExpressionType, so it is not the same
            // operation as fx and need not be an addition.
            object result = SelectionAttributeLineSite.DisposeTreeNode(ConditionSetLineSite.OutlineSerializerLineSite.ga.Target, ConditionSetLineSite.OutlineSerializerLineSite.ga, listCount, count);
            return SolutionStackLineSite.DisposeTreeNode(ConditionSetLineSite.OutlineSerializerLineSite.gb.Target, ConditionSetLineSite.OutlineSerializerLineSite.gb, result);
        }
        catch (Exception ex) {
	           		// Passes every local, including the enumerator and the last element read, so
	           		// the handler sees how far the walk had got.
	           		MethodManagerLineSite.TestPciture(ex, (object)this, list, (object)count, (object)enumerator, child, (object)disposable);
            throw;
        }
    }
    /// <summary>
    /// Formats a long as a string by passing it by reference to DockingPaneTypeLineSite. The
    /// decimal locals are never set here and only reach the handler with their default values.
    /// </summary>
    string DisposeTreeNode (long value){
        decimal first = default(decimal);
        decimal second = default(decimal);
        decimal third = default(decimal);
        decimal fourth = default(decimal);
        try {
            // Because the value is passed by ref, any change the callee makes is what the catch
            // block passes to the handler.
            return DockingPaneTypeLineSite.DisposeTreeNode(ref value);
        }
        catch (Exception ex) {
	           		MethodManagerLineSite.TestPciture(ex, (object)this, (object)value, (object)first, (object)second, (object)third, (object)fourth);
            throw;
        }
    }
    /// <summary>
    /// A predicate holder: the string field is set before the method is used, and the method tests
    /// an item against that string, which suits use as a delegate target.
    /// </summary>
    sealed class ConditionSerializerLineSite
    {
        public string nextKeywords;
        /// <summary>
        /// Maps the item through StoreSiteLineSite and compares the result with nextKeywords using
        /// PageEditorLineSite; if nextKeywords is unset, that null is what gets compared.
        /// </summary>
        internal bool DisposeTreeNode (AssemblyLayoutLineSite item){
            try {
                return PageEditorLineSite.DisposeTreeNode(StoreSiteLineSite.DisposeTreeNode(item), this.nextKeywords);
            }
            catch (Exception ex) {
	           		MethodManagerLineSite.AllocateComponent(ex, (object)this, (object)item);
                throw;
            }
        }
    }
    /// <summary>
    /// Holds two predicates over the same item projection, WindowCollectionLineSite. One compares
    /// it with a stored string and the other with a value taken from a stored item.
    /// </summary>
    sealed class DriveLineSite
    {
        public string nextKeywords;
        /// <summary>
        /// This stored item is read only by InsertTemplate, which turns it into the comparison
        /// value through DiskEditorLineSite.
        /// </summary>
        public AssemblyLayoutLineSite fe;
        internal bool DisposeTreeNode (AssemblyLayoutLineSite item){
            try {
                return PageEditorLineSite.DisposeTreeNode(WindowCollectionLineSite.DisposeTreeNode(item), this.nextKeywords);
            }
            catch (Exception ex) {
	           		MethodManagerLineSite.AllocateComponent(ex, (object)this, (object)item);
                throw;
            }
        }
        /// <summary>
        /// The item side is the same projection as in DisposeTreeNode above. Only the other side
        /// differs, since it is derived from fe on each call instead of being held as a string.
        /// </summary>
        internal bool InsertTemplate (AssemblyLayoutLineSite item){
            try {
                return PageEditorLineSite.DisposeTreeNode(WindowCollectionLineSite.DisposeTreeNode(item), DiskEditorLineSite.DisposeTreeNode(fe));
            }
            catch (Exception ex) {
	           		MethodManagerLineSite.AllocateComponent(ex, (object)this, (object)item);
                throw;
            }
        }
    }
    /// <summary>
    /// A static cache of call sites whose delegate types fix what each site returns: object, string
    /// or IEnumerable. They are not assigned in this code, so each one is null until code elsewhere
    /// builds it.
    /// </summary>
    static class ContextSetLineSite
    {
        public static CallSite<Func<CallSite, object, object>> nextKeywords;
        public static CallSite<Func<CallSite, object, object>> childCategory;
        public static CallSite<Func<CallSite, object, string>> bu;
        public static CallSite<Func<CallSite, object, object>> wrapper;
        public static CallSite<Func<CallSite, object, string>> bv;
        public static CallSite<Func<CallSite, object, object>> nextNames;
        public static CallSite<Func<CallSite, object, object>> handlerHandle;
        public static CallSite<Func<CallSite, object, string>> bw;
        public static CallSite<Func<CallSite, object, object>> idInstance;
        public static CallSite<Func<CallSite, object, object>> captionCount;
        public static CallSite<Func<CallSite, object, string>> bx;
        public static CallSite<Func<CallSite, object, object>> childUrl;
        public static CallSite<Func<CallSite, object, object>> lastId;
        /// <summary>
        /// An Action site taking a Dictionary&lt;string, string&gt;, a string and an object, so it
        /// performs an operation on a dictionary and returns nothing.
        /// </summary>
        public static CallSite<Action<CallSite, Dictionary<string, string>, string, object>> bz;
        /// <summary>
        /// Sites typed to return IEnumerable give a result that can be looped over directly,
        /// without a separate conversion step like fz in GetChilds.
        /// </summary>
        public static CallSite<Func<CallSite, object, IEnumerable>> ca;
        public static CallSite<Func<CallSite, object, object>> reasonID;
        public static CallSite<Func<CallSite, object, object>> version;
        public static CallSite<Func<CallSite, object, object>> generatorDisposed;
        public static CallSite<Func<CallSite, object, object>> addressCache;
        public static CallSite<Func<CallSite, object, object>> windowEnabled;
        public static CallSite<Func<CallSite, object, object>> filterToken;
        public static CallSite<Func<CallSite, object, object>> lastMessage;
        public static CallSite<Func<CallSite, object, string, object>> cb;
        public static CallSite<Func<CallSite, string, object, object>> cc;
        public static CallSite<Func<CallSite, object, string>> cd;
        public static CallSite<Func<CallSite, object, IEnumerable>> ce;
        public static CallSite<Func<CallSite, object, object>> nodeLength;
        /// <summary>
        /// An Action site whose first argument is a Type, so it is called with a type and a value
        /// and returns nothing.
        /// </summary>
        public static CallSite<Action<CallSite, Type, object>> cf;
        public static CallSite<Func<CallSite, object, IEnumerable>> cg;
    }
}
}
