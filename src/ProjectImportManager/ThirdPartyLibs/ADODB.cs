/*
 * Declares the part of the ADO COM type library needed to open a recordset, walk its rows and read
 * field values. Each interface carries the library's GUID with ComImport and TypeIdentifier, so
 * the runtime treats it as the ADODB type of the same GUID, not as a separate type. A _Recordset
 * reaches its Fields, Fields reaches a Field by index, and Field.Value holds the column value.
 * DispId 0 marks the automation default member, which is the member DefaultMember names.
 */
using System;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ComImport, Guid("00000555-0000-0010-8000-00AA006D2EA4"), TypeIdentifier, DefaultMember("Fields")]
    public interface Recordset21 : Recordset20
    {
        [DispId(0)]
        Fields Fields { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport, DefaultMember("Value"), Guid("00000569-0000-0010-8000-00AA006D2EA4"), TypeIdentifier]
    public interface Field : Field20
    {
        /// <summary>
        /// Field redeclares Value as dynamic, so a caller can use the VARIANT read from the column
        /// without a cast; Field20 gives the same DispId 0 value typed as object.
        /// </summary>
        [DispId(0)]
        dynamic Value { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
    }

    [ComImport, TypeIdentifier, Guid("0000054C-0000-0010-8000-00AA006D2EA4"), DefaultMember("Value")]
    public interface Field20 : _ADO
    {
        [DispId(0)]
        object Value { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
    }

    [Guid("00000564-0000-0010-8000-00AA006D2EA4"), TypeIdentifier, ComImport]
    public interface Fields : Fields20
    {
        /// <summary>
        /// The index travels as a VARIANT, so it can be a column ordinal or a column name, as ADO
        /// allows for Fields.
        /// </summary>
        [DispId(0)]
        Field this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [DefaultMember("Fields"), TypeIdentifier, ComImport, Guid("0000054F-0000-0010-8000-00AA006D2EA4")]
    public interface Recordset20 : Recordset15
    {
        [DispId(0)]
        Fields Fields { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [Guid("00000556-0000-0010-8000-00AA006D2EA4"), TypeIdentifier, DefaultMember("Fields"), ComImport]
    public interface _Recordset : Recordset21
    {
        /// <summary>
        /// A reader loops while EOF is false and calls MoveNext after each row; without MoveNext,
        /// EOF never becomes true and the loop does not end.
        /// </summary>
        [DispId(1006)]
        bool EOF { [MethodImpl(MethodImplOptions.InternalCall), DispId(1006)] get; }
        [DispId(0)]
        Fields Fields { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1018)]
        void MoveNext();
        /// <summary>
        /// Source and ActiveConnection are optional VARIANTs; when left out, the cursor and lock
        /// types fall back to their -1 Unspecified members and Options to -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1022)]
        void Open([Optional, MarshalAs(UnmanagedType.Struct), In] object Source, [Optional, MarshalAs(UnmanagedType.Struct), In] object ActiveConnection, [In] CursorTypeEnum CursorType = CursorTypeEnum.adOpenUnspecified, [In] LockTypeEnum LockType = LockTypeEnum.adLockUnspecified, [In] int Options = -1);
    }

    /// <summary>
    /// The members are listed out of numeric order; only the numbers cross into COM, so they must
    /// keep the ADO values and must not be renumbered.
    /// </summary>
    [TypeIdentifier("ef53050b-882e-4776-b643-eda472e8e3f2", "ADODB.CursorTypeEnum"), Guid("0000051B-0000-0010-8000-00AA006D2EA4")]
    public enum CursorTypeEnum
    {
        adOpenDynamic = 2,
        adOpenForwardOnly = 0,
        adOpenKeyset = 1,
        adOpenStatic = 3,
        adOpenUnspecified = -1
    }

    [Guid("0000051D-0000-0010-8000-00AA006D2EA4"), TypeIdentifier("ef53050b-882e-4776-b643-eda472e8e3f2", "ADODB.LockTypeEnum")]
    public enum LockTypeEnum
    {
        adLockBatchOptimistic = 4,
        adLockOptimistic = 3,
        adLockPessimistic = 2,
        adLockReadOnly = 1,
        adLockUnspecified = -1
    }

    [ComImport, Guid("00000534-0000-0010-8000-00AA006D2EA4"), TypeIdentifier]
    public interface _ADO
    {
    }

    [ComImport, Guid("0000054D-0000-0010-8000-00AA006D2EA4"), TypeIdentifier]
    public interface Fields20 : _ADO
    {
    }

    [ComImport, Guid("0000050E-0000-0010-8000-00AA006D2EA4"), DefaultMember("Fields"), TypeIdentifier]
    public interface Recordset15 : _ADO
    {
        [DispId(0)]
        Fields Fields { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
