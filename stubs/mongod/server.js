// Stand-in for a MongoDB server (mongod), which can't be installed on these machines: it keeps
// the databases in memory and speaks the part of the wire protocol that the .NET driver uses
// (OP_QUERY handshake, then OP_MSG commands). The npm packages bson and mingo do the BSON and the
// query, update and aggregation work. Usage: node server.js PORT (listens on 127.0.0.1 only).
'use strict';
const net = require('net');
require('mingo/init/system');
const mingo = require('mingo');
const { BSON, ObjectId, Long } = require('bson');

const OP_REPLY = 1, OP_QUERY = 2004, OP_MSG = 2013;
const databases = new Map();
const cursors = new Map();
let nextRequestId = 1, nextCursorId = 1, nextConnectionId = 1;

const clone = (doc) => BSON.deserialize(BSON.serialize(doc));

function collection(db, name) {
  if (!databases.has(db)) databases.set(db, new Map());
  const colls = databases.get(db);
  if (!colls.has(name)) colls.set(name, []);
  return colls.get(name);
}

class CommandError extends Error {
  constructor(message, code, codeName) { super(message); this.code = code; this.codeName = codeName; }
}

const matches = (filter) => { const query = new mingo.Query(filter || {}); return (doc) => query.test(doc); };
const isOperatorUpdate = (u) => !Array.isArray(u) && Object.keys(u).some((k) => k.startsWith('$'));
const withIdFirst = (id, doc) => { const { _id, ...rest } = doc; return { _id: id, ...rest }; };

// Fields that an upsert takes from its query: plain equalities and $eq.
function equalityFields(filter) {
  const doc = {};
  for (const [key, value] of Object.entries(filter || {})) {
    if (key.startsWith('$')) continue;
    const isOperator = value && typeof value === 'object' && !Array.isArray(value) && Object.keys(value).some((k) => k.startsWith('$'));
    if (!isOperator) doc[key] = value;
    else if ('$eq' in value) doc[key] = value.$eq;
  }
  return doc;
}

function applyUpdate(doc, u, arrayFilters) {
  if (Array.isArray(u)) {
    const [result] = mingo.aggregate([doc], u);
    return withIdFirst(doc._id, result);
  }
  if (isOperatorUpdate(u)) {
    mingo.update(doc, u, arrayFilters);
    return doc;
  }
  return withIdFirst(doc._id, u);
}

function cursorReply(ns, docs, batchSize, key) {
  let id = 0;
  if (batchSize > 0 && docs.length > batchSize) {
    id = nextCursorId++;
    cursors.set(id, { ns, docs: docs.slice(batchSize) });
    docs = docs.slice(0, batchSize);
  }
  return { cursor: { [key]: docs, id: Long.fromNumber(id), ns }, ok: 1 };
}

function find(db, cmd) {
  let cursor = mingo.find(collection(db, cmd.find).map(clone), cmd.filter || {}, cmd.projection);
  if (cmd.sort && Object.keys(cmd.sort).length) cursor = cursor.sort(cmd.sort);
  if (cmd.skip) cursor = cursor.skip(cmd.skip);
  if (cmd.limit) cursor = cursor.limit(Math.abs(cmd.limit));
  return cursorReply(`${db}.${cmd.find}`, cursor.all(), cmd.singleBatch ? 0 : cmd.batchSize, 'firstBatch');
}

function aggregate(db, cmd) {
  const docs = mingo.aggregate(collection(db, cmd.aggregate).map(clone), cmd.pipeline || []);
  return cursorReply(`${db}.${cmd.aggregate}`, docs, cmd.cursor && cmd.cursor.batchSize, 'firstBatch');
}

function getMore(db, cmd) {
  const id = Number(cmd.getMore);
  const cursor = cursors.get(id);
  if (!cursor) throw new CommandError(`cursor id ${id} not found`, 43, 'CursorNotFound');
  const batch = cmd.batchSize > 0 ? cursor.docs.splice(0, cmd.batchSize) : cursor.docs.splice(0);
  if (!cursor.docs.length) cursors.delete(id);
  return { cursor: { nextBatch: batch, id: Long.fromNumber(cursor.docs.length ? id : 0), ns: cursor.ns }, ok: 1 };
}

function insert(db, cmd) {
  const docs = collection(db, cmd.insert);
  const writeErrors = [];
  let n = 0;
  (cmd.documents || []).some((doc, index) => {
    const stored = doc._id === undefined ? withIdFirst(new ObjectId(), doc) : doc;
    if (docs.some(matches({ _id: stored._id }))) {
      writeErrors.push({ index, code: 11000, errmsg: `E11000 duplicate key error collection: ${db}.${cmd.insert} index: _id_` });
      return cmd.ordered !== false;
    }
    docs.push(stored);
    n++;
    return false;
  });
  return writeErrors.length ? { n, writeErrors, ok: 1 } : { n, ok: 1 };
}

function update(db, cmd) {
  const docs = collection(db, cmd.update);
  let n = 0, nModified = 0;
  const upserted = [];
  (cmd.updates || []).forEach((op, index) => {
    const test = matches(op.q);
    const found = docs.map((doc, i) => (test(doc) ? i : -1)).filter((i) => i >= 0);
    const targets = op.multi ? found : found.slice(0, 1);
    targets.forEach((i) => {
      const before = BSON.serialize(docs[i]);
      docs[i] = applyUpdate(docs[i], op.u, op.arrayFilters);
      n++;
      if (!before.equals(BSON.serialize(docs[i]))) nModified++;
    });
    if (!targets.length && op.upsert) {
      const base = equalityFields(op.q);
      let doc = isOperatorUpdate(op.u) || Array.isArray(op.u) ? applyUpdate(base, op.u, op.arrayFilters) : { ...op.u };
      const id = doc._id !== undefined ? doc._id : base._id !== undefined ? base._id : new ObjectId();
      doc = withIdFirst(id, doc);
      docs.push(doc);
      n++;
      upserted.push({ index, _id: id });
    }
  });
  return upserted.length ? { n, nModified, upserted, ok: 1 } : { n, nModified, ok: 1 };
}

function remove(db, cmd) {
  const docs = collection(db, cmd.delete);
  let n = 0;
  (cmd.deletes || []).forEach((op) => {
    const test = matches(op.q);
    for (let i = 0; i < docs.length;) {
      if (!test(docs[i])) { i++; continue; }
      docs.splice(i, 1);
      n++;
      if (op.limit === 1) break;
    }
  });
  return { n, ok: 1 };
}

function count(db, cmd) {
  let docs = collection(db, cmd.count).filter(matches(cmd.query));
  if (cmd.skip) docs = docs.slice(cmd.skip);
  if (cmd.limit) docs = docs.slice(0, Math.abs(cmd.limit));
  return { n: docs.length, ok: 1 };
}

function drop(db, cmd) {
  const colls = databases.get(db);
  if (!colls || !colls.delete(cmd.drop)) throw new CommandError('ns not found', 26, 'NamespaceNotFound');
  return { ns: `${db}.${cmd.drop}`, ok: 1 };
}

let connectionId = 0;
const hello = () => ({
  helloOk: true, ismaster: true, isWritablePrimary: true, maxBsonObjectSize: 16 * 1024 * 1024,
  maxMessageSizeBytes: 48000000, maxWriteBatchSize: 100000, localTime: new Date(),
  logicalSessionTimeoutMinutes: 30, connectionId, minWireVersion: 0, maxWireVersion: 17, readOnly: false, ok: 1,
});

const commands = {
  hello, ismaster: hello, isMaster: hello,
  ping: () => ({ ok: 1 }),
  buildInfo: () => ({ version: '6.0.0', versionArray: [6, 0, 0, 0], maxBsonObjectSize: 16 * 1024 * 1024, ok: 1 }),
  buildinfo: () => commands.buildInfo(),
  endSessions: () => ({ ok: 1 }),
  find, aggregate, getMore, insert, update, delete: remove, count, drop,
  killCursors: (db, cmd) => {
    (cmd.cursors || []).forEach((id) => cursors.delete(Number(id)));
    return { cursorsKilled: cmd.cursors || [], cursorsNotFound: [], cursorsAlive: [], cursorsUnknown: [], ok: 1 };
  },
};

function run(cmd, db) {
  const name = Object.keys(cmd)[0];
  const handler = Object.prototype.hasOwnProperty.call(commands, name) && commands[name];
  try {
    if (!handler) throw new CommandError(`no such command: '${name}'`, 59, 'CommandNotFound');
    return handler(cmd.$db || db, cmd);
  } catch (e) {
    return { ok: 0, errmsg: e.message, code: e.code || 8000, codeName: e.codeName || 'InternalError' };
  }
}

function header(length, responseTo, opCode) {
  const buf = Buffer.alloc(16);
  buf.writeInt32LE(length, 0);
  buf.writeInt32LE(nextRequestId++, 4);
  buf.writeInt32LE(responseTo, 8);
  buf.writeInt32LE(opCode, 12);
  return buf;
}

function readCString(buf, offset) {
  const end = buf.indexOf(0, offset);
  return [buf.toString('utf8', offset, end), end + 1];
}

function handleMessage(msg) {
  const requestId = msg.readInt32LE(4);
  const opCode = msg.readInt32LE(12);
  if (opCode === OP_QUERY) {
    let [ns, offset] = readCString(msg, 20);
    offset += 8;
    const query = BSON.deserialize(msg.subarray(offset, offset + msg.readInt32LE(offset)));
    const reply = BSON.serialize(run(query.$query || query.query || query, ns.split('.')[0]));
    const body = Buffer.alloc(20);
    body.writeInt32LE(0, 0);
    body.writeBigInt64LE(0n, 4);
    body.writeInt32LE(0, 12);
    body.writeInt32LE(1, 16);
    return Buffer.concat([header(16 + 20 + reply.length, requestId, OP_REPLY), body, reply]);
  }
  if (opCode !== OP_MSG) return null;
  const flags = msg.readUInt32LE(16);
  const end = msg.length - (flags & 1 ? 4 : 0);
  let offset = 20, cmd = null;
  while (offset < end) {
    const kind = msg[offset++];
    const size = msg.readInt32LE(offset);
    if (kind === 0) {
      cmd = BSON.deserialize(msg.subarray(offset, offset + size));
      offset += size;
    } else {
      const sectionEnd = offset + size;
      let [identifier, at] = readCString(msg, offset + 4);
      const docs = [];
      while (at < sectionEnd) {
        const docSize = msg.readInt32LE(at);
        docs.push(BSON.deserialize(msg.subarray(at, at + docSize)));
        at += docSize;
      }
      cmd = cmd || {};
      cmd.__sequences = { ...(cmd.__sequences || {}), [identifier]: docs };
      offset = sectionEnd;
    }
  }
  const sequences = cmd.__sequences || {};
  delete cmd.__sequences;
  Object.assign(cmd, sequences);
  const reply = BSON.serialize(run(cmd, cmd.$db));
  const flagsAndKind = Buffer.alloc(5);
  return flags & 2 ? null : Buffer.concat([header(16 + 5 + reply.length, requestId, OP_MSG), flagsAndKind, reply]);
}

const server = net.createServer((socket) => {
  const id = nextConnectionId++;
  let pending = Buffer.alloc(0);
  socket.on('data', (chunk) => {
    pending = Buffer.concat([pending, chunk]);
    while (pending.length >= 4 && pending.length >= pending.readInt32LE(0)) {
      const length = pending.readInt32LE(0);
      const msg = pending.subarray(0, length);
      pending = pending.subarray(length);
      connectionId = id;
      const reply = handleMessage(msg);
      if (reply) socket.write(reply);
    }
  });
  socket.on('error', () => socket.destroy());
});

const port = Number(process.argv[2] || 27017);
server.listen(port, '127.0.0.1', () => console.log(`mongod stand-in listening on 127.0.0.1:${port}`));
