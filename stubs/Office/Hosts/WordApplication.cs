// Stand-in for Word: documents, selection, control shapes and mail merge, in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AddinExpress.MSO;
using Word = Microsoft.Office.Interop.Word;

namespace OfficeStandIn
{
    public class WordApplication : HostApplication, Word._Application, Word.Documents
    {
        public readonly List<WordDocument> Docs = new List<WordDocument>();
        WordDocument active;

        Word.Documents Word._Application.Documents => this;
        int Word.Documents.Count => Docs.Count;
        public Word.Document ActiveDocument => active;
        public Word.Selection Selection => active?.Selection;
        Microsoft.Office.Core.CommandBars Word._Application.CommandBars => CommandBars;

        public WordDocument NewDocument()
        {
            WordDocument doc = Add("");
            RaiseEvents<ADXWordAppEvents>(w => w.RaiseNewDocument(doc));
            return doc;
        }

        public WordDocument OpenDocument(string text)
        {
            WordDocument doc = Add(text);
            RaiseEvents<ADXWordAppEvents>(w => w.RaiseDocumentOpen(doc));
            return doc;
        }

        WordDocument Add(string text)
        {
            active = new WordDocument(text);
            Docs.Add(active);
            return active;
        }

        // The document is still open while DocumentBeforeClose runs, as in Word.
        public void CloseDocument(WordDocument doc)
        {
            RaiseEvents<ADXWordAppEvents>(w => w.RaiseDocumentBeforeClose(doc));
            Docs.Remove(doc);
            if (active == doc)
                active = Docs.Count > 0 ? Docs[Docs.Count - 1] : null;
        }

        // Typing replaces the selected text and leaves the caret after the typed text.
        public void TypeText(string text)
        {
            int caret = active.SelStart + text.Length;
            active.Replace(active.SelStart, active.SelEnd, text);
            active.SelectText(caret, caret);
        }

        public void Select(int start, int end) => active.SelectText(start, end);

        public void ClickText(int position)
        {
            active.SelectText(position, position);
            Click(0, 0);
        }

        public void ClickInlineShape(int index)
        {
            int pos = active.MarkPosition(index);
            active.SelectText(pos, pos + 1);
            Click(0, 0);
        }

        // A selected shape leaves no text selected.
        public void ClickShape(int index)
        {
            active.SelectText(0, 0);
            active.SelShape = active.Floating[index - 1];
            Click(0, 0);
        }

        // Merges the active document's data source: MailMergeBeforeMerge, then
        // MailMergeBeforeRecordMerge once per record with that record active.
        public void RunMailMerge()
        {
            // No merged document is produced here, and MailMergeAfterRecordMerge and
            // MailMergeAfterMerge are never raised, unlike in Word's mail merge Execute.
            WordDocument doc = active;
            int n = doc.Merge.Records.Count;
            RaiseEvents<ADXWordAppEvents>(w => w.RaiseMailMergeBeforeMerge(doc));
            for (int i = 1; i <= n; i++)
            {
                doc.Merge.ActiveRecord = i;
                RaiseEvents<ADXWordAppEvents>(w => w.RaiseMailMergeBeforeRecordMerge(doc));
            }
        }
    }

    // The text holds one '\u0001' per inline shape, in order, and always ends with a paragraph mark.
    public class WordDocument : Word.Document
    {
        public string Text;
        public readonly List<WordShape> Inline = new List<WordShape>();
        public readonly List<WordShape> Floating = new List<WordShape>();
        public readonly WordMailMerge Merge = new WordMailMerge();
        public bool FormsDesign { get; private set; }
        internal int SelStart, SelEnd;
        internal WordShape SelShape;
        internal readonly WordSelection Selection;

        public WordDocument(string text)
        {
            Text = text + "\r";
            Selection = new WordSelection(this);
        }

        public Word.Shapes Shapes => new WordShapes(Floating, null);
        public Word.InlineShapes InlineShapes => new WordShapes(Inline, this);
        public Word.MailMerge MailMerge => Merge;
        public void ToggleFormsDesign() => FormsDesign = !FormsDesign;

        public WordShape AddShape(string progID)
        {
            WordShape shp = new WordShape(progID);
            Floating.Add(shp);
            return shp;
        }

        public void SetDataSource(string[] fields, params string[][] records)
        {
            Merge.Fields = fields;
            Merge.Records = new List<string[]>(records);
            Merge.ActiveRecord = 1;
        }

        internal void SelectText(int start, int end)
        {
            SelStart = start;
            SelEnd = end;
            SelShape = null;
        }

        int Marks(int start, int end)
        {
            int n = 0;
            for (int i = start; i < end; i++)
                if (Text[i] == '\u0001')
                    n++;
            return n;
        }

        internal int MarkPosition(int index)
        {
            int pos = -1;
            for (int i = 0; i < index; i++)
                pos = Text.IndexOf('\u0001', pos + 1);
            return pos;
        }

        internal List<WordShape> InlineIn(int start, int end) => Inline.GetRange(Marks(0, start), Marks(start, end));

        // Replaces [start, end) by s; inline shapes whose marks go are deleted, positions after move.
        // The document's last paragraph mark stays, as in Word.
        internal void Replace(int start, int end, string s)
        {
            end = Math.Min(end, Text.Length - 1);
            start = Math.Min(start, end);
            Inline.RemoveRange(Marks(0, start), Marks(start, end));
            Text = Text.Remove(start, end - start).Insert(start, s);
            SelStart = Moved(SelStart, start, end, s.Length);
            SelEnd = Moved(SelEnd, start, end, s.Length);
        }

        static int Moved(int p, int start, int end, int len) => p <= start ? p : p >= end ? p + start + len - end : start + len;

        // The control replaces the range, as Word's AddOLEControl does.
        internal WordShape AddInline(object progID, WordRange rng)
        {
            WordShape shp = new WordShape(progID);
            rng.Text = "\u0001";
            Inline.Insert(Marks(0, rng.Start), shp);
            return shp;
        }
    }

    public class WordSelection : Word.Selection
    {
        readonly WordDocument doc;
        internal WordSelection(WordDocument doc) { this.doc = doc; }

        public Word.Range Range => new WordRange(doc, doc.SelStart, doc.SelEnd);
        public Word.InlineShapes InlineShapes => new WordShapes(doc.InlineIn(doc.SelStart, doc.SelEnd), null);

        // Word has no ShapeRange for a selected inline shape.
        public Word.ShapeRange ShapeRange
        {
            get
            {
                if (doc.SelShape != null)
                    return new WordShapes(new List<WordShape> { doc.SelShape }, null);
                if (doc.InlineIn(doc.SelStart, doc.SelEnd).Count > 0)
                    throw new COMException("This method or property is not available because the object refers to an inline shape.");
                return new WordShapes(new List<WordShape>(), null);
            }
        }
    }

    public class WordRange : Word.Range
    {
        readonly WordDocument doc;
        internal int Start, End;
        internal WordRange(WordDocument doc, int start, int end) { this.doc = doc; Start = start; End = end; }

        public string Text
        {
            get => doc.Text.Substring(Start, End - Start);
            set
            {
                doc.Replace(Start, End, value);
                End = Start + value.Length;
            }
        }
    }

    public class WordShapes : Word.InlineShapes, Word.Shapes, Word.ShapeRange
    {
        readonly List<WordShape> items;
        readonly WordDocument doc;
        internal WordShapes(List<WordShape> items, WordDocument doc) { this.items = items; this.doc = doc; }

        public int Count => items.Count;
        public IEnumerator GetEnumerator() => new HostEnumerator(items);

        /// <summary>
        /// The document's Shapes collection and the selection's InlineShapes carry no document
        /// here, so adding a control through them fails. Word adds a floating control or one at the
        /// selection. A missing Range also fails the cast here, whereas Word places the control at
        /// the selection.
        /// </summary>
        public Word.InlineShape AddOLEControl(ref object ClassType, ref object Range) => doc.AddInline(ClassType, (WordRange)Range);
    }

    public class WordShape : Word.InlineShape, Word.Shape, Word.OLEFormat
    {
        public string ProgID { get; }
        public object Object { get; }
        public float Height { get; set; }
        public float Width { get; set; }
        public bool Activated;

        internal WordShape(object progID)
        {
            // Any other class throws "Class not registered" here, whereas Word inserts any
            // registered control.
            if ((progID as string) != "BarcodeMaker.QuadeTiaXCtrl.1")
                throw new COMException("Class not registered", unchecked((int)0x80040154));
            ProgID = (string)progID;
            Object = new SeldeZa.QuadeTiaXClass();
        }

        public Word.OLEFormat OLEFormat => this;
        /// <summary>
        /// Only a flag is set here, whereas Word activates the control in place.
        /// </summary>
        public void Activate() => Activated = true;
    }

    public class WordMailMerge : Word.MailMerge, Word.MailMergeDataSource, Word.MailMergeDataFields
    {
        public string[] Fields;
        public List<string[]> Records = new List<string[]>();
        public int ActiveRecord;

        public Word.MailMergeDataSource DataSource => Fields == null ? null : this;
        public Word.MailMergeDataFields DataFields => this;
        public int Count => Fields.Length;

        // Index is a 1-based number or a field name; a missing field throws, as in Word.
        public Word.MailMergeDataField Item(ref object Index)
        {
            int i = Index is string ? Array.IndexOf(Fields, (string)Index) : (int)Index - 1;
            if (i < 0 || i >= Fields.Length)
                throw new COMException("The requested member of the collection does not exist.");
            string[] rec = ActiveRecord >= 1 && ActiveRecord <= Records.Count ? Records[ActiveRecord - 1] : null;
            return new Field { Name = Fields[i], Value = rec != null && i < rec.Length ? rec[i] : "" };
        }

        class Field : Word.MailMergeDataField
        {
            public string Name { get; set; }
            public string Value { get; set; }
        }
    }
}
