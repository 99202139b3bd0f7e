// Stand-in for AutoCAD's Autodesk.AutoCAD.ApplicationServices namespaces: one open document and the
// Invoke entry into LISP.
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;
    }

    public class Document
    {
        internal Document(Database database)
        {
            Database = database;
            Editor = new Editor(this);
        }

        public Database Database { get; }
        public Editor Editor { get; }
        public TransactionManager TransactionManager => Database.TransactionManager;
        public event EventHandler ImpliedSelectionChanged;
        internal void OnImpliedSelectionChanged() => ImpliedSelectionChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>Queues the text as the host's next input line.</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand) =>
            Host.Pending.Enqueue(command.Trim());
    }

    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public class DocumentCollectionEventArgs : EventArgs
    {
        internal DocumentCollectionEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentCollection : IEnumerable
    {
        private readonly List<Document> documents = new List<Document>();
        public Document MdiActiveDocument { get; private set; }
        public event DocumentCollectionEventHandler DocumentCreated;
        public event DocumentCollectionEventHandler DocumentToBeDestroyed;

        /// <summary>
        /// At most one document is held here: opening another raises DocumentToBeDestroyed for the
        /// active one and drops it, unlike AutoCAD, which keeps several documents open side by
        /// side.
        /// </summary>
        internal void Open(Document document)
        {
            if (MdiActiveDocument != null)
            {
                DocumentToBeDestroyed?.Invoke(this, new DocumentCollectionEventArgs(MdiActiveDocument));
                documents.Remove(MdiActiveDocument);
            }
            documents.Add(document);
            MdiActiveDocument = document;
            DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs(document));
        }

        public IEnumerator GetEnumerator() => documents.GetEnumerator();
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        /// <summary>Calls a LISP function by the name in the first item: the plug-in's own, or
        /// vlacaddefun and load. AutoLISP itself is not rebuilt, so any other name throws.</summary>
        public static ResultBuffer Invoke(ResultBuffer args) => Host.CallLisp(args.AsArray());
    }
}
