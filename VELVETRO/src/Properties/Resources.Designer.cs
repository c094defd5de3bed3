namespace VELVETRO.Properties {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VELVETRO.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AccountStatement {
            get {
                object obj = ResourceManager.GetObject("AccountStatement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AddChiled {
            get {
                object obj = ResourceManager.GetObject("AddChiled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Attach {
            get {
                object obj = ResourceManager.GetObject("Attach", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap BackSpace1 {
            get {
                object obj = ResourceManager.GetObject("BackSpace1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Calculator {
            get {
                object obj = ResourceManager.GetObject("Calculator", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ChangeColumnOrder {
            get {
                object obj = ResourceManager.GetObject("ChangeColumnOrder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Chart {
            get {
                object obj = ResourceManager.GetObject("Chart", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap check {
            get {
                object obj = ResourceManager.GetObject("check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CheckSQL {
            get {
                object obj = ResourceManager.GetObject("CheckSQL", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Choose {
            get {
                object obj = ResourceManager.GetObject("Choose", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ClearMarked {
            get {
                object obj = ResourceManager.GetObject("ClearMarked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ClearMarked1 {
            get {
                object obj = ResourceManager.GetObject("ClearMarked1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ClearMarkedSubs {
            get {
                object obj = ResourceManager.GetObject("ClearMarkedSubs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ConsolidateFlags {
            get {
                object obj = ResourceManager.GetObject("ConsolidateFlags", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ContractTree {
            get {
                object obj = ResourceManager.GetObject("ContractTree", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Copy {
            get {
                object obj = ResourceManager.GetObject("Copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Copy1 {
            get {
                object obj = ResourceManager.GetObject("Copy1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CostCenter4 {
            get {
                object obj = ResourceManager.GetObject("CostCenter4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CostCenter41 {
            get {
                object obj = ResourceManager.GetObject("CostCenter41", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CostUnit {
            get {
                object obj = ResourceManager.GetObject("CostUnit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CostUnit1 {
            get {
                object obj = ResourceManager.GetObject("CostUnit1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Currency {
            get {
                object obj = ResourceManager.GetObject("Currency", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DocumentDelete {
            get {
                object obj = ResourceManager.GetObject("DocumentDelete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DrillDown {
            get {
                object obj = ResourceManager.GetObject("DrillDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap EmptyImage {
            get {
                object obj = ResourceManager.GetObject("EmptyImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Error {
            get {
                object obj = ResourceManager.GetObject("Error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Exclamation {
            get {
                object obj = ResourceManager.GetObject("Exclamation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ExpandTree {
            get {
                object obj = ResourceManager.GetObject("ExpandTree", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Export {
            get {
                object obj = ResourceManager.GetObject("Export", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Filter {
            get {
                object obj = ResourceManager.GetObject("Filter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FilterMarked {
            get {
                object obj = ResourceManager.GetObject("FilterMarked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FilterMarked1 {
            get {
                object obj = ResourceManager.GetObject("FilterMarked1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FilterMarkedRed {
            get {
                object obj = ResourceManager.GetObject("FilterMarkedRed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FilterMarkedWhite {
            get {
                object obj = ResourceManager.GetObject("FilterMarkedWhite", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FilterRemove {
            get {
                object obj = ResourceManager.GetObject("FilterRemove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Fined {
            get {
                object obj = ResourceManager.GetObject("Fined", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FixColumn {
            get {
                object obj = ResourceManager.GetObject("FixColumn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FormOptions {
            get {
                object obj = ResourceManager.GetObject("FormOptions", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap GoodsService {
            get {
                object obj = ResourceManager.GetObject("GoodsService", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Group {
            get {
                object obj = ResourceManager.GetObject("Group", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap GroupView {
            get {
                object obj = ResourceManager.GetObject("GroupView", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Import {
            get {
                object obj = ResourceManager.GetObject("Import", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap InclIntermalTurns {
            get {
                object obj = ResourceManager.GetObject("InclIntermalTurns", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap InclIntermalTurns1 {
            get {
                object obj = ResourceManager.GetObject("InclIntermalTurns1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Information {
            get {
                object obj = ResourceManager.GetObject("Information", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Log {
            get {
                object obj = ResourceManager.GetObject("Log", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Lupa {
            get {
                object obj = ResourceManager.GetObject("Lupa", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MarkeAll {
            get {
                object obj = ResourceManager.GetObject("MarkeAll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MarkedSubs {
            get {
                object obj = ResourceManager.GetObject("MarkedSubs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MoveDown {
            get {
                object obj = ResourceManager.GetObject("MoveDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MoveLeft {
            get {
                object obj = ResourceManager.GetObject("MoveLeft", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MoveRight {
            get {
                object obj = ResourceManager.GetObject("MoveRight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MoveUp {
            get {
                object obj = ResourceManager.GetObject("MoveUp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap New {
            get {
                object obj = ResourceManager.GetObject("New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap New1 {
            get {
                object obj = ResourceManager.GetObject("New1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OA_DLL {
            get {
                object obj = ResourceManager.GetObject("OA_DLL", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OA_Macro {
            get {
                object obj = ResourceManager.GetObject("OA_Macro", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OA_MacroCode {
            get {
                object obj = ResourceManager.GetObject("OA_MacroCode", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Open {
            get {
                object obj = ResourceManager.GetObject("Open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OpenFile {
            get {
                object obj = ResourceManager.GetObject("OpenFile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OpenFromClipboard {
            get {
                object obj = ResourceManager.GetObject("OpenFromClipboard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OPenFromDataBases {
            get {
                object obj = ResourceManager.GetObject("OPenFromDataBases", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PaperBack {
            get {
                object obj = ResourceManager.GetObject("PaperBack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Paste {
            get {
                object obj = ResourceManager.GetObject("Paste", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Paste1 {
            get {
                object obj = ResourceManager.GetObject("Paste1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PlusMinus3 {
            get {
                object obj = ResourceManager.GetObject("PlusMinus3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Print {
            get {
                object obj = ResourceManager.GetObject("Print", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Question {
            get {
                object obj = ResourceManager.GetObject("Question", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap QuickSearc {
            get {
                object obj = ResourceManager.GetObject("QuickSearc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Refresh {
            get {
                object obj = ResourceManager.GetObject("Refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Save {
            get {
                object obj = ResourceManager.GetObject("Save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SaveFile {
            get {
                object obj = ResourceManager.GetObject("SaveFile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SaveToClipboard {
            get {
                object obj = ResourceManager.GetObject("SaveToClipboard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SaveToDataBases {
            get {
                object obj = ResourceManager.GetObject("SaveToDataBases", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SortAsc {
            get {
                object obj = ResourceManager.GetObject("SortAsc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SortDes {
            get {
                object obj = ResourceManager.GetObject("SortDes", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SortMarked {
            get {
                object obj = ResourceManager.GetObject("SortMarked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SortRemove {
            get {
                object obj = ResourceManager.GetObject("SortRemove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Split {
            get {
                object obj = ResourceManager.GetObject("Split", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SQLCopy {
            get {
                object obj = ResourceManager.GetObject("SQLCopy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SQLWrite {
            get {
                object obj = ResourceManager.GetObject("SQLWrite", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap StockBalanceAvaraging {
            get {
                object obj = ResourceManager.GetObject("StockBalanceAvaraging", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Style {
            get {
                object obj = ResourceManager.GetObject("Style", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Table {
            get {
                object obj = ResourceManager.GetObject("Table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TableFieldsFilteHide {
            get {
                object obj = ResourceManager.GetObject("TableFieldsFilteHide", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TableFieldsFilter {
            get {
                object obj = ResourceManager.GetObject("TableFieldsFilter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TableSelRows {
            get {
                object obj = ResourceManager.GetObject("TableSelRows", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Byte[].
        /// </summary>
        internal static byte[] TableStatistic {
            get {
                object obj = ResourceManager.GetObject("TableStatistic", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ThreePoints {
            get {
                object obj = ResourceManager.GetObject("ThreePoints", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ThreePoints2 {
            get {
                object obj = ResourceManager.GetObject("ThreePoints2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap units {
            get {
                object obj = ResourceManager.GetObject("units", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap UserTools {
            get {
                object obj = ResourceManager.GetObject("UserTools", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VisualStudio13 {
            get {
                object obj = ResourceManager.GetObject("VisualStudio13", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap warehouses {
            get {
                object obj = ResourceManager.GetObject("warehouses", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap warehouses1 {
            get {
                object obj = ResourceManager.GetObject("warehouses1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap x {
            get {
                object obj = ResourceManager.GetObject("x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap x_transp {
            get {
                object obj = ResourceManager.GetObject("x_transp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap x_transp2 {
            get {
                object obj = ResourceManager.GetObject("x_transp2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Находит локализованную версию System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ZeroBalanceas {
            get {
                object obj = ResourceManager.GetObject("ZeroBalanceas", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
