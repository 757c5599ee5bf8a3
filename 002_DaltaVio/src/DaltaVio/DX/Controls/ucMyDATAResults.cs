/*
 * Shows the outcome of a myDATA request as a heading in the label and a two-column tree of
 * messages. The constructor that takes a result first records the result's kind, status, technical
 * error and filtered invoices. It then calls InitTreeList to build the columns and builds the
 * heading through GetInvRequestInfo. Last, it fills a list of (code, html, children) rows that
 * become root nodes and child nodes. Three cases are checked in order, and only the first that
 * applies is shown: a technical error, a set of invoices, or the result's first error.
 * GetInvRequestInfo reads the Data, InvRequestKind and ResultStatus properties, so they must be
 * set before it runs.
 */
using DaltaVio.DX;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.WebRequests.MyData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DaltaVio.DX.Controls {
    public partial class ucMyDATAResults : DevExpress.XtraEditors.XtraUserControl {
        /// <summary>
        /// Only the designer controls and a minimum size are set here, so the label keeps its
        /// designer text and the tree stays empty until the result constructor fills them.
        /// </summary>
        public ucMyDATAResults() {
            InitializeComponent();
            MinimumSize = new System.Drawing.Size(600, 150);
        }

        /// <summary>
        /// Holds only the entries that pass IsMyDataRequest. It stays null when a technical error
        /// is present or when the result carries no object.
        /// </summary>
        public InvoiceSigning[] Data { get; private set; }
        public InvRequestKind InvRequestKind { get; private set; }
        public HttpResponseResultItem TechnicalError { get; private set; }
        public ResultStatus ResultStatus { get; private set; }

        /// <summary>
        /// Every early return below skips InitTreeList and all later steps, which leaves the
        /// designer label text and an empty tree.
        /// </summary>
        public ucMyDATAResults(MyDataResultCommon<InvoiceSigning[]> res) : this() {
            if (res == null) {
                return;
            }
            if (res.RequestKind == null) {
                return;
            }

            InvRequestKind = res.RequestKind.Value;

            var kind = MyDataUtils.GetProvider((InvRequestKind)res.RequestKind);
            ResultStatus = res.Status;
            TechnicalError = res.GetTechnicalError();

            if (TechnicalError == null && res.Object != null) {
                Data = res.Object.Where(x => x.IsMyDataRequest()).ToArray();

                // If no entry passed the filter, nothing is shown.
                if (!Data.Any()) {
                    return;
                }

                // Entries of mixed request kinds are not shown. For example, two entries with
                // different RequestKind values give a distinct count of 2, and the constructor
                // returns.
                if (Data.Select(x => x.RequestKind).Distinct().Count() > 1) {
                    return;
                }
            }

            // Must run before any AppendNode call, because the Code and Message columns that
            // receive each node's two values are created there.
            InitTreeList();

            StringBuilder sb = new StringBuilder();
            // Each heading is wrapped in a paragraph two size steps larger, followed by two line
            // breaks.
            string invStatus = "<p><size=+2>{0}</size></p><br><br> ";
            string sendInvResultsInfo = GetInvRequestInfo();

            if (TechnicalError != null) {
                string s = "";
                // StatusCode must hold a value here, since Value on an empty nullable throws. For
                // any provider other than these two, s stays empty, so the heading paragraph has
                // no text.
                if (kind == MyDATAProviders.Provider_IAPR) {
                    s = TechnicalError.StatusCode.Value == System.Net.HttpStatusCode.Unauthorized
                        ? tornevo.Core.API.Resource1.MyData_TechnicalError_401
                        : tornevo.Core.API.Resource1.MyData_TechnicalError;
                } else if (kind == MyDATAProviders.Provider_Welnevex) {
                    s = TechnicalError.StatusCode.Value == System.Net.HttpStatusCode.Unauthorized
                        ? tornevo.Core.API.Resource1.MyData_Client_Provider_TechnicalError
                        : tornevo.Core.API.Resource1.MyData_Client_Provider_TechnicalError;
                }
                sb.Append(string.Format(invStatus, s));
            } else if (Data != null) {
                sb.Append(string.Format(invStatus, sendInvResultsInfo));
            } else if (res.GetFirstError != null) {
                // With no invoices and no technical error, the same info text is shown in bold
                // when the result has a first error.
                string errorHead = SimplifiedHTML.Bold(sendInvResultsInfo);

                sb.Append(string.Format(invStatus, errorHead));
            }

            labelControl1.Text = sb.ToString();

            treeList1.BeginUnboundLoad();

            // Stays null, so every matrix row becomes a root node. Each row's k goes to the Code
            // column and h to the Message column, and its c entries become child nodes.
            TreeListNode parentForRootNodes = null;
            List<(string k, string h, IEnumerable<(string k, string h)> c)> matrix = new();

            if (TechnicalError != null) {
                // The image tag takes its name from the DialogType value, and that name is looked
                // up in the HtmlImages collection set in InitTreeList.
                var img = "<image=" + (TechnicalError.Kind == ResultItemKindEnum.Error ? DialogType.Error.ToString() : DialogType.Warning.ToString()) + ">";
                var msg = $"<size=+1><b>{TechnicalError.Message}</b></size>";
                var val = "";


                if (TechnicalError.MessageValues != null)
                    val = string.Join(" - ", TechnicalError.MessageValues.Select(x => x.Value));

                // A TransmissionFailureCode of 2 replaces the bold message with a fixed notice.
                // The joined message values are still shown as the single child row.
                if (TechnicalError.TransmissionFailureCode == 2) msg = "Αυτή τη στιγμή παρουσιάζεται απώλεια διασύνδεσης με το σύστημα myDATA της ΑΑΔΕ.Η έκδοση του παραστατικού θα ολοκληρωθεί αυτόματα με την αποκατάσταση της σύνδεσης.";

                matrix.Add(("", img + "  " + msg, new[] { ("", val) }));
            }
            else if (Data != null) {
                foreach (var item in Data) {
                    // Only the Completed status gets the success icon; any other status shows the
                    // error icon.
                    var icon = "<image=" + (item.MyDataStatus == InvRequestStatus.Completed ? DialogType.Success.ToString() : DialogType.Error.ToString()) + ">";

                    // Each mark's label and value appear only when the mark is not blank. For
                    // example, an invoice with only an invoice mark shows its bold name, that
                    // mark's label and value, then trailing spaces.
                    var invMark = $"<b>{item.InvoiceName}</b> {(!string.IsNullOrWhiteSpace(item.ValidMyDataInvoiceMark) ? $"{tornevo.Core.API.Resource1.myDATA_Common_InvoiceMark}: {item.ValidMyDataInvoiceMark}" : "")} " +
                                                  $"{(!string.IsNullOrWhiteSpace(item.ValidMyDataCancellationMark) ? $"{tornevo.Core.API.Resource1.myDATA_Common_CancellationMark}: {item.ValidMyDataCancellationMark}" : "")} " +
                                                  $"{(!string.IsNullOrWhiteSpace(item.ValidMyDataClassificationMark) ? $"{tornevo.Core.API.Resource1.myDATA_Common_ClassificationMark}: {item.ValidMyDataClassificationMark}" : "")}";

                    var head = $"{icon}  <size=+1>{invMark}</size>";

                    var errList = new List<(string k, string h)>();
                    var newList = InvoiceSigning.myDATAErrors(item);
                    if (newList != null)
                        errList.AddRange(newList);

                    // The result's first error is added to every invoice's list, after that
                    // invoice's own errors.
                    var oldErr = res.GetFirstError;
                    if (oldErr != null)
                        errList.Add((oldErr.Code, oldErr.ErrorMessage));

                    // errList is never null here. An empty list gives null children, so the
                    // invoice node gets no child nodes. A missing code is shown as ":" before the
                    // message.
                    matrix.Add(("", head, errList == null || !errList.Any() ? null : errList.Select(er => ("", $"{er.k ?? ":"} {er.h}"))));
                }
            }
            else {
                var err = res.GetFirstError;
                if (err != null) {
                    ProviderAttribute providerAttribute = null;

                    string head = "";
                    if (res.RequestKind != null) {
                        var e = res.RequestKind.Value;
                        // If the translation is null, head stays empty. The provider name is
                        // appended in parentheses when the kind has a ProviderAttribute.
                        string ss = Translations.S($"{e.ToString()}_Caption");
                        if (ss != null) {
                            head = ss;
                        }

                        var p = EnumUtils.GetEnumAttr<ProviderAttribute, InvRequestKind>(e);
                        if (p != null) {
                            providerAttribute = p;
                            head = head + " (" + p.Name + ")";
                        }
                    }

                    // Adds one root node per result item, numbered by its index in the Code
                    // column. Only the icon depends on the item's own Kind, while the heading and
                    // the child message (coded "1") come from the request kind and the first
                    // error.
                    foreach (var (ri, idx) in res.Items.Select((ri, idx) => (ri, idx))) {
                        var img = "<image=" + (ri.Kind == ResultItemKindEnum.Error ? DialogType.Error.ToString() : DialogType.Warning.ToString()) + ">";

                        // Message is used when set, otherwise ErrorMessage.
                        var msg = err.Message ?? err.ErrorMessage;

                        matrix.Add((idx.ToString() ?? "", img + "  " +
                                                          SimplifiedHTML.Bold(SimplifiedHTML.Size(head, 3, true)), [("1", SimplifiedHTML.Size(msg, 1, true))]));
                    }
                }
            }

            foreach (var r in matrix) {
                var parentForRootNodes2 = treeList1.AppendNode(new object[] { r.k, r.h }, parentForRootNodes);
                if (r.c != null) {
                    foreach (var x in r.c) {
                        treeList1.AppendNode(new object[] { x.k, x.h }, parentForRootNodes2);
                    }
                }
            }

            // Nodes holds only root nodes, so a tree with one or two top-level rows opens fully
            // and a larger one starts collapsed.
            if (treeList1.Nodes.Count <= 2) {
                treeList1.ExpandAll();
            }

            // Column widths are fitted to the finished rows before the unbound load is closed.
            treeList1.BestFitColumns();
            treeList1.EndUnboundLoad();
        }

        /// <summary>
        /// Builds the heading text from a caption that is translated for the common kind given by
        /// GetCommon. For SendInvoices, one line per status group follows the results line. Any
        /// other kind with data uses a resource chosen by the first entry's status. Any other kind
        /// without data returns an empty string.
        /// </summary>
        string GetInvRequestInfo() {
            var rInfo = "";
            var isMultiple = false;

            InvRequestKind common = Invoices.GetCommon(InvRequestKind);
            string retStr = Translations.S($"{common.ToString()}_Caption");

            if (common == InvRequestKind.myDATA_SendInvoices) {
                // No invoices together with a Failed_Errors status gives the failed-results text.
                // Every other combination gives the general results text, with the caption in
                // bold.
                if ((Data == null || !Data.Any()) && ResultStatus == ResultStatus.Failed_Errors) {
                    rInfo = TextUtils.F(Translations.S("MyDATA_Common_Results_Failed"), retStr);
                }
                else {
                    rInfo = string.Format(tornevo.Core.API.Resource1.myDATA_Common_Results, "<b>" + retStr + "</b>");
                }
                isMultiple = true;
            }
            else if (Data != null && Data.Length > 0) {
                // (The older kind ElergationOrDiscount is gone; every other single request kind
                // reports this way.)
                // For this kind only the first invoice's status picks the resource key, on the
                // assumption that all entries share one status.
                rInfo = string.Format(Translations.S($"MyDATA_Common_Results_{Data[0].MyDataStatus.ToString()}"), "<b>" + Translations.S($"{InvRequestKind.ToString()}_Caption") + "</b>");
            }

            string tStr = rInfo;
            if (isMultiple && Data != null) {
                tStr += "</br>";
                // Groups the entries by status and counts each group; every status other than
                // Completed is labelled Failed, and a count of 1 picks Single. For example, 3
                // Completed and 1 of another status give the Completed_Plural line with 3 and the
                // Failed_Single line with 1. Two different non-Completed statuses give two
                // separate Failed lines.
                var q = Data.GroupBy(x => x.MyDataStatus).Select(x => (x.Key, x.Count()));
                tStr += string.Join("<br>", q.Select(s => {
                    var rs = $"MyData_SendInvoices_Summary_{(s.Key == InvRequestStatus.Completed ? "Completed" : "Failed")}_{(s.Item2 == 1 ? "Single" : "Plural")}";
                    return string.Format(Translations.S(rs), "<b>" + s.Item2 + "</b>");
                }));
            }
            return tStr;
        }

        void InitTreeList() {
            // With no DataSource, the tree is filled only by the AppendNode calls in the
            // constructor.
            treeList1.DataSource = null;

            treeList1.BeginUpdate();
            treeList1.OptionsView.ShowColumns = false;
            treeList1.OptionsView.ShowIndicator = false;
            treeList1.OptionsView.ShowColumns = false;
            treeList1.OptionsView.ShowHorzLines = false;
            treeList1.OptionsView.ShowVertLines = false;
            
            // Cloned so that setting HtmlImages changes only this tree's editor, not the shared
            // FieldView_UI item. The 16-pixel dialog images back the image tags in the row text.
            var hyperTextLabel = FieldView_UI.RI_HypertextLabel.Clone() as RepositoryItemHypertextLabel;
            hyperTextLabel.HtmlImages = DXImage.GetDialogSvgImageCollection(16);

            // VisibleIndex -1 hides this column, yet it still receives the first value of every
            // appended node.
            var treeListColumn1 = treeList1.Columns.Add();
            treeListColumn1.FieldName = "Code";
            treeListColumn1.ColumnEdit = hyperTextLabel;
            treeListColumn1.VisibleIndex = -1;
            treeListColumn1.MaxWidth = 16;
            treeListColumn1.OptionsColumn.FixedWidth = true;

            var treeListColumn2 = treeList1.Columns.Add();
            treeListColumn2.FieldName = "Message";
            treeListColumn2.ColumnEdit = hyperTextLabel;
            treeListColumn2.VisibleIndex = 1;

            treeList1.EndUpdate();
        }
    }

}
