/*
 * Exposes a KeyFigureComment from the Foretagsplatsen API library as a COM-visible class,
 * forwarding each property to a field of the wrapped object. Period start and end go through
 * EnsurePeriodExists first, so reading or writing either one creates an empty Period when none is
 * set. Created, LastModified and Type have only getters here, so callers can read them but not set
 * them through this class.
 */
using System;
using System.Runtime.InteropServices;
using Foretagsplatsen.Api2.Entities;
using Foretagsplatsen.Api2.Entities.Comments;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities
{
    [Guid("D296FBE3-EFE3-4B69-8061-13B0228C7386")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class KeyFigureCommentClass : IKeyFigureComment
    {
        /// <summary>
        /// Every property reads and writes this object, so replacing it switches all of them at
        /// once, and setting it to null makes each property access throw.
        /// </summary>
        public KeyFigureComment KeyFigureComment { get; set; }

        /// <summary>
        /// Starting with a fresh comment lets the properties work at once without a null check.
        /// </summary>
        public KeyFigureCommentClass()
        {
            KeyFigureComment = new KeyFigureComment();
        }

        // Comment
        public string Author
        {
            get { return KeyFigureComment.author; }
            set { KeyFigureComment.author = value; }
        }
        public DateTime Created
        {
            get { return KeyFigureComment.created; }
        }
        public string Id
        {
            get { return KeyFigureComment.id; }
            set { KeyFigureComment.id = value; }
        }
        public DateTime LastModified
        {
            get { return KeyFigureComment.lastModified; }
        }
        public string Message
        {
            get { return KeyFigureComment.message; }
            set { KeyFigureComment.message = value; }
        }
        public DateTime PeriodStart
        {
            get
            {
                EnsurePeriodExists();
                return KeyFigureComment.period.start;
            }
            set
            {
                EnsurePeriodExists();
                KeyFigureComment.period.start = value;
            }
        }
        public DateTime PeriodEnd
        {
            get
            {
                EnsurePeriodExists();
                return KeyFigureComment.period.end;
            }
            set
            {
                EnsurePeriodExists();
                KeyFigureComment.period.end = value;
            }
        }
        public string Type
        {
            get { return KeyFigureComment.type; }
        }

        // KeyFigureComment
        public string KeyFigureType
        {
            get { return KeyFigureComment.keyFigureType; }
            set { KeyFigureComment.keyFigureType = value; }
        }

        /// <summary>
        /// Lazily creates the period so the getters and setters of PeriodStart and PeriodEnd can
        /// touch its fields safely from null; even a plain read leaves a new Period attached to the
        /// comment.
        /// </summary>
        private void EnsurePeriodExists()
        {
            if (KeyFigureComment.period == null)
            {
                KeyFigureComment.period = new Period();
            }
        }
    }
}
