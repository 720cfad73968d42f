/*
 * COM-visible comment on a key figure for the period from PeriodStart to PeriodEnd. It carries an
 * author, a message, an Id and the key figure type.
 */
using System;
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities
{
    [ComVisible(true), Guid("2EF2B964-B67F-4546-9FCA-CFEBEA681A26")]
    public interface IKeyFigureComment
    {
        [DispId(1)]
        string Author { get; set; }

        /// <summary>
        /// Created, LastModified and Type have only getters, so COM clients can read these values
        /// but cannot change them through this interface.
        /// </summary>
        [DispId(2)]
        DateTime Created { get; }

        [DispId(3)]
        string Id { get; set; }

        [DispId(4)]
        string KeyFigureType { get; set; }

        [DispId(5)]
        DateTime LastModified { get; }

        [DispId(6)]
        string Message { get; set; }

        [DispId(7)]
        DateTime PeriodStart { get; set; }

        [DispId(8)]
        DateTime PeriodEnd { get; set; }

        [DispId(9)]
        string Type { get; }
    }
}
