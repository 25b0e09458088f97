// The SWIG types in BS/ (PrilaZoLiDARPoint, SWIGTYPE_p_unsigned_char) are used by every other file without an import.
global using BS;
