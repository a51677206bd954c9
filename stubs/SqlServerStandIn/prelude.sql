-- SQL Server stand-in (not part of the library): what every database behind it has; loaded before db/.
CREATE SCHEMA IF NOT EXISTS dbo;
CREATE DOMAIN dbo.tinyint AS smallint CHECK (VALUE BETWEEN 0 AND 255);
CREATE DOMAIN dbo.rowversion AS bytea;
CREATE DOMAIN dbo.datetime AS timestamp(3);
CREATE DOMAIN dbo.datetime2 AS timestamp;
-- rowversion: one database-wide sequence, as 8-byte big-endian binary
CREATE SEQUENCE dbo.rowversion_seq;
CREATE FUNCTION dbo.new_rowversion() RETURNS dbo.rowversion LANGUAGE sql VOLATILE
    AS $$SELECT int8send(nextval('dbo.rowversion_seq'))::dbo.rowversion$$;
CREATE FUNCTION dbo.set_version() RETURNS trigger LANGUAGE plpgsql
    AS $$BEGIN NEW.version := dbo.new_rowversion(); RETURN NEW; END$$;
CREATE FUNCTION dbo.bytea_larger(bytea, bytea) RETURNS bytea LANGUAGE sql IMMUTABLE STRICT
    AS $$SELECT CASE WHEN $1 >= $2 THEN $1 ELSE $2 END$$;
CREATE FUNCTION dbo.bytea_smaller(bytea, bytea) RETURNS bytea LANGUAGE sql IMMUTABLE STRICT
    AS $$SELECT CASE WHEN $1 <= $2 THEN $1 ELSE $2 END$$;
CREATE AGGREGATE dbo.max(bytea) (SFUNC = dbo.bytea_larger, STYPE = bytea);
CREATE AGGREGATE dbo.min(bytea) (SFUNC = dbo.bytea_smaller, STYPE = bytea);
-- min/max of a tinyint stay tinyint, as in SQL Server (the stand-in finds the type of such a computed column, see Session.cs)
CREATE FUNCTION dbo.tinyint_larger(dbo.tinyint, dbo.tinyint) RETURNS dbo.tinyint LANGUAGE sql IMMUTABLE STRICT
    AS $$SELECT CASE WHEN $1 >= $2 THEN $1 ELSE $2 END$$;
CREATE FUNCTION dbo.tinyint_smaller(dbo.tinyint, dbo.tinyint) RETURNS dbo.tinyint LANGUAGE sql IMMUTABLE STRICT
    AS $$SELECT CASE WHEN $1 <= $2 THEN $1 ELSE $2 END$$;
CREATE AGGREGATE dbo.max(dbo.tinyint) (SFUNC = dbo.tinyint_larger, STYPE = dbo.tinyint);
CREATE AGGREGATE dbo.min(dbo.tinyint) (SFUNC = dbo.tinyint_smaller, STYPE = dbo.tinyint);
-- bit compared with 0/1, as EF writes it
CREATE FUNCTION dbo.bool_eq_int(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$SELECT $1 = ($2 <> 0)$$;
CREATE FUNCTION dbo.int_eq_bool(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$SELECT $2 = ($1 <> 0)$$;
CREATE FUNCTION dbo.bool_ne_int(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$SELECT $1 <> ($2 <> 0)$$;
CREATE FUNCTION dbo.int_ne_bool(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$SELECT $2 <> ($1 <> 0)$$;
CREATE OPERATOR dbo.= (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = dbo.bool_eq_int, COMMUTATOR = OPERATOR(dbo.=));
CREATE OPERATOR dbo.= (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = dbo.int_eq_bool, COMMUTATOR = OPERATOR(dbo.=));
CREATE OPERATOR dbo.<> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = dbo.bool_ne_int, COMMUTATOR = OPERATOR(dbo.<>));
CREATE OPERATOR dbo.<> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = dbo.int_ne_bool, COMMUTATOR = OPERATOR(dbo.<>));
