namespace SolviTec.Performanse {
    /// <summary>
    /// Tipovi aktivnosti koje mogu biti registrovane u
    /// evidenciji merenja perfomansi.
    /// </summary>
    public enum PTipoviAktivnosti {
        /// <summary>
        /// Nije definisan tip aktivnosti
        /// </summary>
        nedefinisan,
        /// <summary>
        /// Aktivnost ulaza u skladište
        /// </summary>
        ulaz,
        /// <summary>
        /// Aktivnost izlaza iz skladišta
        /// </summary>
        izlaz,
        /// <summary>
        /// Aktivnost popisa na zalihama u skladištu
        /// </summary>
        popis
    }

    /// <summary>
    /// No explicit values, so nedefinisan = 0, stanica = 1 and mobilni = 2.
    /// default(PTipoviTerminala) is nedefinisan. Reordering the members changes the numbers.
    /// </summary>
    public enum PTipoviTerminala {
        nedefinisan,
        stanica,
        mobilni
    }

}
