/*
 * Exposes a JSON reader to late-bound COM callers through IDispatch. It is made only of methods,
 * and its dispatch IDs step by one from 1610874880, not by two as in the property interfaces.
 */
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [ComVisible(true), Guid("BF5F1427-6C98-424D-8F0E-2E2FE069F9FC"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDalroTorReader
    {
        [DispId(1610874880)]
        void JsonFile(string p_strFilePath);

        [DispId(1610874881)]
        bool JsonRead();

        [DispId(1610874882)]
        string JsonTokenType();

        [DispId(1610874883)]
        string JsonValue();

        [DispId(1610874884)]
        void JsonClose();
    }
}
